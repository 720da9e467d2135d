/*
 * Turns screen touches into a steering angle. A touch beginning within radius of center becomes
 * the steering touch; its sweep around center accumulates into angle, clamped to ±maxAngle, and
 * after release angle eases to zero at returnSpeed degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchInfos
{
    public bool isTouched;
    public RaycastHit hitInfo;

    public Touch touchInfo;
    public TouchInfos(bool isTouched, RaycastHit hitInfo, Touch touchInfo)
    {
        this.isTouched = isTouched;
        this.hitInfo = hitInfo;
        this.touchInfo = touchInfo;
    }
    public TouchInfos(bool isTouched)
    {
        this.isTouched = isTouched;
    }
}

[Serializable]
public class TouchSteering : MonoBehaviour
{
    public Vector2 center;
    public float radius = 100;
    public float maxAngle = 360;
    public float returnSpeed = 720;
    private float angle;
    private TouchInfos steeringTouch = new TouchInfos(false);

    public virtual float normalizedTurn => angle / maxAngle;

    public virtual bool checkTouch(Vector2 position) => (position - center).magnitude <= radius;

    public virtual void Update()
    {
        foreach (Touch touch in Input.touches)
        {
            // A new touch starting inside the circle replaces the current steering touch, even
            // while another finger is still steering.
            if (touch.phase == TouchPhase.Began && checkTouch(touch.position))
            {
                steeringTouch = new TouchInfos(true, new RaycastHit(), touch);
            }
            else if (steeringTouch.isTouched && touch.fingerId == steeringTouch.touchInfo.fingerId)
            {
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    steeringTouch.isTouched = false;
                }
                else
                {
                    // The angle the finger swept around the centre, clockwise positive
                    Vector2 from = steeringTouch.touchInfo.position - center;
                    Vector2 to = touch.position - center;
                    // Atan2 of cross and dot gives the signed sweep: moving from (1, 0) to (0, 1)
                    // relative to center gives 90, so angle drops by 90.
                    angle -= Mathf.Atan2(from.x * to.y - from.y * to.x, from.x * to.x + from.y * to.y) * Mathf.Rad2Deg;
                    angle = Mathf.Clamp(angle, -maxAngle, maxAngle);
                    steeringTouch.touchInfo = touch;
                }
            }
        }
        if (!steeringTouch.isTouched)
        {
            float step = returnSpeed * Time.deltaTime;
            // Moves angle toward zero by at most one step: with 720 and 0.02 s the step is 14.4,
            // so 10 becomes 0 and 100 becomes 85.6.
            angle -= Mathf.Clamp(angle, -step, step);
        }
    }
}
