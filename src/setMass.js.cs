/*
 * At start, moves the Rigidbody's center of mass to the marker transform's local position.
 */
using System;
using UnityEngine;

[Serializable]
public class setMass : MonoBehaviour
{
    public Transform centerOfMass;

    public virtual void Start() => this.GetComponent<Rigidbody>().centerOfMass = this.centerOfMass.localPosition;
}
