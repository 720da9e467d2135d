/*
 * Any collision with an object not tagged noHit calls the controller's fireFailed when contact
 * begins.
 */
using System;
using UnityEngine;

[Serializable]
public class hitSomething : MonoBehaviour
{
    public controlScript guiController;

    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "noHit")
        {
            return;
        }
        guiController.fireFailed();
    }
}
