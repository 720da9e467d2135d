using System;
using UnityEngine;

// Plays three seconds of one level: a finger turns the steering wheel, another drags the view, the gas
// pedal is held and the walker walks and jumps; physics is reported as the bus speeds up, then the bus
// parks. A second run of the level ends with the bus hitting the obstacle.
Level level = new Level();
CharacterMotor motor = level.Find<CharacterMotor>();
Input.axes["Vertical"] = 1;
level.drive.gasInput = 1;
for (int frame = 1; frame <= 150; frame++)
{
    foreach (WheelCollider wheel in level.wheels)
    {
        // Nothing is simulated, so wheel rpm is set by hand: 8 more each frame, 1200 by frame 150.
        wheel.rpm = frame * 8;
    }
    level.body.velocity = new Vector3(0, 0, frame * 0.1f);
    if (frame == 50)
    {
        Input.buttons.Add("Jump");
    }
    // The turn stops growing at frame 60, at 1.2 radians, so from then on the finger holds still.
    float turn = Math.Min(frame, 60) * 0.02f;
    Touch wheelFinger = new Touch { fingerId = 1, phase = frame == 1 ? TouchPhase.Began : TouchPhase.Moved, position = new Vector2(200 + 100 * MathF.Sin(turn), 200 + 100 * MathF.Cos(turn)) };
    Touch viewFinger = new Touch { fingerId = 2, phase = TouchPhase.Moved, position = new Vector2(800, 400), deltaPosition = new Vector2(3, -1), deltaTime = Time.deltaTime };
    level.Frame(wheelFinger, viewFinger);
    // Buttons count as held until cleared, so Jump is held for frame 50 only.
    Input.buttons.Clear();
    if (frame == 1)
    {
        // The ground is tagged noHit, so this hit must not fail the level.
        level.Hit(level.ground);
    }
    if (frame % 25 == 0)
    {
        Console.WriteLine($"frame {frame}: steer {level.wheels[0].steerAngle:F1}, torque {level.wheels[0].motorTorque:F0}, gear {level.drive.CurrentGear}, engine {level.drive.EngineRPM:F0} rpm, pitch {level.body.GetComponent<AudioSource>().pitch:F2}, camera {level.Find<cameraRotation>().transform.position}, walker {motor.transform.position}");
    }
}
foreach (Collider trigger in level.parkingTriggers)
{
    level.Park(trigger, true);
}
Console.WriteLine($"parked: level done {level.gui.donePanel.activeSelf}, failed {level.gui.failedPanel.activeSelf}, time scale {Time.timeScale}");

// A new level sets Time.timeScale back to 1, which the parking above set to 0.
Level crash = new Level();
crash.Hit(crash.obstacle);
Console.WriteLine($"hit the obstacle: level done {crash.gui.donePanel.activeSelf}, failed {crash.gui.failedPanel.activeSelf}, time scale {Time.timeScale}");
