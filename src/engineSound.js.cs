/*
 * Sets the audio pitch each frame to |EngineRPM / MaxEngineRPM| + 0.25, capped at 3.
 */
using System;
using UnityEngine;

[Serializable]
public class engineSound : MonoBehaviour
{
    public DriveScript bus;

    public virtual void Update()
    {
        this.audio.pitch = Mathf.Abs(bus.EngineRPM / bus.MaxEngineRPM) + 0.25f;
        if (!(this.audio.pitch < 3))
        {
            this.audio.pitch = 3;
        }
    }
}
