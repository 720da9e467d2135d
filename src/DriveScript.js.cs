/*
 * Drives a four-wheeled Rigidbody vehicle from gasInput and a TouchSteering wheel. Each frame
 * Update sets sideways grip by whether the front wheels are steered, scales drag with speed,
 * derives EngineRPM from the front wheels and current gear, lets ShiftGears change gear, then sets
 * front-wheel torque and steering.
 */
using System;
using UnityEngine;

[Serializable]
public class DriveScript : MonoBehaviour
{
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public WheelCollider BackLeftWheel;
    public WheelCollider BackRightWheel;
    public float[] GearRatio;
    public int CurrentGear;
    public int gasInput;
    public bool brakeInput;
    public TouchSteering steeringInput;
    public controlScript ingame;
    public Transform centerOfM;
    public float EngineTorque = 600;
    public float MaxEngineRPM = 3000;
    public float MinEngineRPM = 1000;
    public float EngineRPM;

    public virtual void Awake() => Screen.sleepTimeout = SleepTimeout.NeverSleep;

    public virtual void Start() => this.GetComponent<Rigidbody>().centerOfMass = this.centerOfM.localPosition;

    public virtual void Update()
    {
        // steerAngle still holds last frame's value here, because the front wheels are steered
        // only at the end of Update.
        if (this.FrontLeftWheel.steerAngle != 0)
        {
            // WheelFrictionCurve is a struct, so each curve is copied, changed and assigned back;
            // changing the copy alone would not reach the collider.
            WheelFrictionCurve frontLeftFriction = this.FrontLeftWheel.sidewaysFriction;
            frontLeftFriction.stiffness = 1;
            this.FrontLeftWheel.sidewaysFriction = frontLeftFriction;
            WheelFrictionCurve frontRightFriction = this.FrontRightWheel.sidewaysFriction;
            frontRightFriction.stiffness = 1;
            this.FrontRightWheel.sidewaysFriction = frontRightFriction;
            WheelFrictionCurve backLeftFriction = this.BackLeftWheel.sidewaysFriction;
            backLeftFriction.stiffness = 1;
            this.BackLeftWheel.sidewaysFriction = backLeftFriction;
            WheelFrictionCurve backRightFriction = this.BackRightWheel.sidewaysFriction;
            backRightFriction.stiffness = 1;
            this.BackRightWheel.sidewaysFriction = backRightFriction;
        }
        else
        {
            WheelFrictionCurve frontLeftFriction = this.FrontLeftWheel.sidewaysFriction;
            frontLeftFriction.stiffness = 20;
            this.FrontLeftWheel.sidewaysFriction = frontLeftFriction;
            WheelFrictionCurve frontRightFriction = this.FrontRightWheel.sidewaysFriction;
            frontRightFriction.stiffness = 20;
            this.FrontRightWheel.sidewaysFriction = frontRightFriction;
            WheelFrictionCurve backLeftFriction = this.BackLeftWheel.sidewaysFriction;
            backLeftFriction.stiffness = 20;
            this.BackLeftWheel.sidewaysFriction = backLeftFriction;
            WheelFrictionCurve backRightFriction = this.BackRightWheel.sidewaysFriction;
            backRightFriction.stiffness = 20;
            this.BackRightWheel.sidewaysFriction = backRightFriction;
        }

        // Drag grows with speed and is halved while gasInput is exactly 1: at 20 m/s it is 0.5
        // accelerating and 1.0 otherwise.
        if (this.gasInput == 1)
        {
            this.GetComponent<Rigidbody>().drag = this.GetComponent<Rigidbody>().velocity.magnitude / 40;
        }
        else
        {
            this.GetComponent<Rigidbody>().drag = this.GetComponent<Rigidbody>().velocity.magnitude / 20;
        }
        // Average front wheel rpm times the current ratio, e.g. both wheels at 300 rpm in a gear
        // of ratio 4 give 1200.
        EngineRPM = (this.FrontLeftWheel.rpm + this.FrontRightWheel.rpm) / 2 * GearRatio[CurrentGear];
        ShiftGears();
        // Torque falls as the ratio rises: 600 / 4 = 150, and gasInput 1 turns it into -150.
        this.FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * -gasInput;
        this.FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * -gasInput;
        this.FrontLeftWheel.steerAngle = 35 * steeringInput.normalizedTurn;
        this.FrontRightWheel.steerAngle = 35 * steeringInput.normalizedTurn;
    }

    public virtual void ShiftGears()
    {
        // At or above MaxEngineRPM, scan upward from index 0 for the first gear keeping the front
        // left wheel under the limit; ratios {4, 2, 1} at 900 rpm skip 3600 and pick index 1
        // (1800).
        if (!(EngineRPM < MaxEngineRPM))
        {
            for (int gear = 0; gear < GearRatio.Length; gear++)
            {
                if (!(FrontLeftWheel.rpm * GearRatio[gear] >= MaxEngineRPM))
                {
                    CurrentGear = gear;
                    break;
                }
            }
        }
        // At or below MinEngineRPM, scan down from the last index for the first gear lifting the
        // front left wheel above the minimum; if none does, CurrentGear stays.
        if (!(EngineRPM > MinEngineRPM))
        {
            for (int gear = GearRatio.Length - 1; gear >= 0; gear--)
            {
                if (!(FrontLeftWheel.rpm * GearRatio[gear] <= MinEngineRPM))
                {
                    CurrentGear = gear;
                    break;
                }
            }
        }
    }
}
