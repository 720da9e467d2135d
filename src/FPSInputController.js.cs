using System;
using UnityEngine;

// Require a character controller to be attached to the same game object
[System.Serializable]
[AddComponentMenu("Character/FPS Input Controller")]
[RequireComponent(typeof(CharacterMotor))]
public class FPSInputController : MonoBehaviour
{
    // Required component
    private CharacterMotor motor;

    // Use this for initialization
    public virtual void Awake() => this.motor = this.GetComponent<CharacterMotor>();

    // Update is called once per frame
    public virtual void Update()
    {
        // Get the input vector from keyboard or analog stick
        Vector3 directionVector = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        // Zero input is skipped so the division never divides by zero. Squaring maps half stick
        // deflection to a quarter speed, and diagonal keys (length 1.41) are first capped to 1.
        if (directionVector != Vector3.zero)
        {
            // Get the length of the directon vector and then normalize it
            // Dividing by the length is cheaper than normalizing when we already have the length anyway
            float directionLength = directionVector.magnitude;
            directionVector = directionVector / directionLength;

            // Make sure the length is no bigger than 1
            directionLength = Mathf.Min(1, directionLength);

            // Make the input vector more sensitive towards the extremes and less sensitive in the middle
            // This makes it easier to control slow speeds when using analog sticks
            directionLength = Mathf.Pow(directionLength, 2);

            // Multiply the normalized direction vector by the modified length
            directionVector = directionVector * directionLength;
        }

        // Apply the direction to the CharacterMotor
        this.motor.inputMoveDirection = this.transform.rotation * directionVector;
        // GetButton stays true every frame the button is held, not only on the first.
        this.motor.inputJump = Input.GetButton("Jump");
    }
}
