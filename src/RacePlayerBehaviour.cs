/*
 * Forwards each trigger-enter on this object to OnTriggerEvent, if a handler is assigned.
 */
using UnityEngine;

public class RacePlayerBehaviour : MonoBehaviour {

    public delegate void onTrigger(Collider collider);
    public onTrigger OnTriggerEvent;

	void OnTriggerEnter(Collider collider)
    {
        if (OnTriggerEvent != null)
            OnTriggerEvent(collider);
    }
}
