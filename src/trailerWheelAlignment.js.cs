/*
 * Each physics step, sets this trailer wheel mesh to its collider's rotation plus steer angle and
 * accumulated roll, adding rpm × 6 degrees per second, one revolution per minute being 6 degrees
 * per second.
 */
using System;
using UnityEngine;

[Serializable]
public class trailerWheelAlignment : MonoBehaviour
{
    public WheelCollider CorrespondingCollider;
    private float RotationValue;
    private int wheelRotation;

    public virtual void FixedUpdate()
    {
        this.transform.rotation = this.CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, wheelRotation);
        RotationValue += (this.CorrespondingCollider.rpm * 6) * Time.deltaTime;
    }
}
