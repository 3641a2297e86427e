/*
 * DoEvent fires eventToDo after timeToWait seconds via Invoke, and each call schedules its own
 * firing.
 */
using UnityEngine;
using UnityEngine.Events;

public class WaitThenDo : MonoBehaviour
{
    public float timeToWait = 1f;
    public UnityEvent eventToDo;

    public void DoEvent()
    {
        Invoke("InvokeEvent", timeToWait);
    }

    void InvokeEvent()
    {
        eventToDo.Invoke();
    }
}
