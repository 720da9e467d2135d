/*
 * Orbits this camera around target at distance under touch drags. Start reads the current Euler
 * angles as yaw x and pitch y; Update applies moved touches to yaw and pitch, ignores touches over
 * UI or the steering wheel, and repositions the camera behind the target.
 */
using System;
using UnityEngine;


[Serializable]
[AddComponentMenu("Camera-Control/Mouse Orbit")]
public class cameraRotation : MonoBehaviour
{
    public Transform target;
    public float distance = 6;
    public float xSpeed = 20;
    public float ySpeed = 20;
    public int yMinLimit = 30;
    public int yMaxLimit = 90;
    private float x;
    private float y;
    public int min = 6;
    public int max = 8;
    private int xsign = 1;
    public TouchSteering steeringWheel;
    private Touch mobileTouch;

    public virtual void Start()
    {
        Vector3 angles = this.transform.eulerAngles;
        x = angles.y;
        y = angles.x;

        Quaternion rotation = Quaternion.Euler(y, x, 0);
        Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;

        this.transform.rotation = rotation;
        this.transform.position = position;
    }

    public virtual void Update()
    {
        Vector3 cameraUp = this.transform.TransformDirection(Vector3.up);
        Vector3 targetUp = target.transform.TransformDirection(Vector3.up);
        // If the camera's up opposes the target's up, xsign reverses how horizontal drags change
        // yaw.
        if (!(Vector3.Dot(cameraUp, targetUp) >= 0))
        {
            xsign = -1;
        }
        else
        {
            xsign = 1;
        }

        {
            Touch[] touches = Input.touches;
            for (int i = 0; i < touches.Length; ++i)
            {
                Touch currentTouch = touches[i];
                mobileTouch = currentTouch;
                // guiHit reads mobileTouch, so it is stored first; a timeScale other than exactly
                // 1, such as a pause, blocks drags.
                if (currentTouch.phase == TouchPhase.Moved && !guiHit() && Time.timeScale == 1)
                {
                    Vector2 deltaPosition = FixedTouchDelta(currentTouch);
                    // For example, a 10 pixel horizontal drag at xSpeed 20 adds 4 degrees of yaw.
                    x += xsign * deltaPosition.x * xSpeed * 0.02f;
                    y -= deltaPosition.y * ySpeed * 0.02f;
                    y = Mathf.Clamp(y, yMinLimit, yMaxLimit);

                    Quaternion rotation = Quaternion.Euler(y, x, 0);
                    Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;

                    this.transform.rotation = rotation;
                    this.transform.position = position;
                }
            }
        }

        // Pitch at or below 60 pulls distance 0.1 per frame toward min, higher pitch toward max;
        // the camera moves only on the next drag.
        if (y <= 60)
        {
            distance -= 0.1f;
        }
        else
        {
            distance += 0.1f;
        }
        distance = Mathf.Clamp(distance, min, max);
    }

    public virtual Vector2 FixedTouchDelta(Touch aTouch)
    {
        // Scales the delta by frame time over touch time, e.g. 0.016 / 0.032 halves it; a zero,
        // NaN or infinite factor is replaced by 1.
        float deltaFactor = Time.deltaTime / aTouch.deltaTime;
        if (deltaFactor == 0 || float.IsNaN(deltaFactor) || float.IsInfinity(deltaFactor))
        {
            deltaFactor = 1;
        }
        return aTouch.deltaPosition * deltaFactor;
    }

    public virtual bool guiHit()
    {
        return UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(mobileTouch.fingerId) || steeringWheel.checkTouch(mobileTouch.position);
    }
}
