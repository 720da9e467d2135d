/*
 * Counts colliders tagged ParkingTrigger inside this trigger, decrementing on exit, and calls the
 * controller's fireDone whenever the count reaches exactly four.
 */
using System;
using UnityEngine;

[Serializable]
public class Parkingspace : MonoBehaviour
{
    private int parkingTriggerCount;
    public string nextLevelName;
    public controlScript controllerGui;

    public virtual void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "ParkingTrigger")
        {
            parkingTriggerCount++;
            if (parkingTriggerCount == 4)
            {
                controllerGui.fireDone();
            }
        }
    }

    public virtual void OnTriggerExit(Collider coll)
    {
        if (coll.tag == "ParkingTrigger")
        {
            parkingTriggerCount--;
        }
    }
}
