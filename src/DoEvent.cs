/*
 * Holds the UnityEvent that Dialog invokes when an entry's target carries this component.
 */
using UnityEngine;
using UnityEngine.Events;

public class DoEvent : MonoBehaviour
{
    public UnityEvent eventToDo;
}
