/*
 * Each frame, turns this object from its starting local rotation about the vertical axis by
 * normalizedTurn × 360 degrees.
 */
using System;
using UnityEngine;

[Serializable]
public class cabSteering : MonoBehaviour
{
    private Quaternion origRotation;
    public TouchSteering wheelDegree;

    public virtual void Start() => origRotation = this.transform.localRotation;

    public virtual void Update() => this.transform.localRotation = origRotation * Quaternion.Euler(0, wheelDegree.normalizedTurn * 360, 0);
}
