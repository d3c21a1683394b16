/*
 * Forwards an event number to upObject's EventAction, if upObject has one.
 */
using UnityEngine;

public class EventUp : MonoBehaviour
{
    public GameObject upObject;
    public void GetEvent(int type)
    {
        upObject.SendMessage("EventAction", type,SendMessageOptions.DontRequireReceiver);
    }
}
