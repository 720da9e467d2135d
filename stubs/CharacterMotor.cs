// Stand-in for Unity's standard CharacterMotor asset, with only what FPSInputController uses:
// walks along inputMoveDirection, and jumps from the height it started at and falls back to it.
using System;
using UnityEngine;

[Serializable]
public class CharacterMotor : MonoBehaviour
{
    public Vector3 inputMoveDirection;
    public bool inputJump;
    public float walkingSpeed = 6;
    public float jumpSpeed = 8;
    public float gravity = 20;
    private float groundHeight;
    private float verticalSpeed;

    /// <summary>
    /// Unlike Unity's CharacterMotor, ground is just the starting height.
    /// </summary>
    public virtual void Start() => groundHeight = this.transform.position.y;

    public virtual void Update()
    {
        Vector3 position = this.transform.position + inputMoveDirection * walkingSpeed * Time.deltaTime;
        if (position.y <= groundHeight)
        {
            verticalSpeed = inputJump ? jumpSpeed : 0;
        }
        else
        {
            verticalSpeed -= gravity * Time.deltaTime;
        }
        position.y = Mathf.Max(groundHeight, position.y + verticalSpeed * Time.deltaTime);
        this.transform.position = position;
    }
}
