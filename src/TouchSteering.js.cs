using System;
using UnityEngine;

[Serializable]
public class TouchInfos
{
    public bool isTouched;
    public RaycastHit hitInfo;

    public Touch touchInfo;
    public TouchInfos(bool b, RaycastHit h, Touch t)
    {
        this.isTouched = b;
        this.hitInfo = h;
        this.touchInfo = t;
    }
    public TouchInfos(bool b)
    {
        this.isTouched = b;
    }
}
