/*
 * Tags a pickup with a type string that PlayerController counts in its inventory on contact.
 */
using UnityEngine;

public class ItemType : MonoBehaviour
{
    public string type;

}
