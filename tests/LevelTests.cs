/*
 * Drives a fresh Level through frames, touches, drags, axes and contacts, and checks what the
 * scripts write back. The checked values cover wheel torque and angle, gears, drag, sound pitch,
 * mesh and camera rotations, walker movement, and the end panels with the time scale. Each test
 * sets what the engine would report, runs one or more frames and reads the results. xUnit makes a
 * new test-class instance for each test, so every test gets its own Level, whose constructor also
 * resets the shared Time and Input state.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The engine's state (Time, Input) is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DrivingTests
{
    private readonly Level level = new Level();

    /// <summary>
    /// Sets the same rpm on all four bus wheels and runs a frame with no touches.
    /// </summary>
    private void Frame(float rpm)
    {
        foreach (WheelCollider wheel in level.wheels)
        {
            wheel.rpm = rpm;
        }
        level.Frame();
    }

    [Fact]
    public void AwakeKeepsTheScreenOnAndStartSetsBothCentresOfMass()
    {
        // Level set this to 0 before Awake, so -1 (SleepTimeout.NeverSleep) shows that Awake
        // changed it.
        Assert.Equal(-1, Screen.sleepTimeout);
        Assert.Equal(new Vector3(0, -0.8f, 0.5f), level.body.centerOfMass);
        Assert.Equal(new Vector3(0, -0.5f, -1), level.trailer.centerOfMass);
    }

    [Fact]
    public void GasDrivesTheFrontWheelsAndSpeedSetsTheDrag()
    {
        level.body.velocity = new Vector3(0, 0, 8);
        level.drive.gasInput = 1;
        Frame(100);
        // 100 wheel rpm times the first ratio 4.31 gives 431.
        Assert.Equal(431, level.drive.EngineRPM, 2);
        // Expected torque is -600 / 4.31, about -139.2, on a front wheel.
        Assert.Equal(-600 / 4.31f, level.wheels[1].motorTorque, 3);
        Assert.Equal(0.2f, level.body.drag, 5);
        // The back wheels' stiffness is expected to be 20 while driving, against 1 in the steering
        // test with no gas.
        Assert.Equal(20, level.wheels[3].sidewaysFriction.stiffness);
        level.drive.gasInput = 0;
        Frame(100);
        Assert.Equal(0, level.wheels[0].motorTorque);
        Assert.Equal(0.4f, level.body.drag, 5);
    }

    [Fact]
    public void GearsShiftUpPastMaxRpmAndDownPastMinRpm()
    {
        Frame(800);
        Assert.Equal(1, level.drive.CurrentGear);
        Frame(1200);
        Assert.Equal(2, level.drive.CurrentGear);
        Frame(300);
        Assert.Equal(0, level.drive.CurrentGear);
    }

    [Fact]
    public void EngineSoundPitchFollowsRpmUpToThree()
    {
        AudioSource sound = level.body.GetComponent<AudioSource>();
        Frame(100);
        // 431 / 3000 + 0.25 is about 0.394; at 2000 wheel rpm the pitch is expected to stop at 3.
        Assert.Equal(431 / 3000f + 0.25f, sound.pitch, 4);
        Frame(2000);
        Assert.Equal(3, sound.pitch);
    }

    [Fact]
    public void WheelMeshesFollowTheirColliders()
    {
        // Frame sets only the four bus wheels, so the trailer's colliders are set here.
        level.trailerWheel.rpm = 100;
        level.trailerBoard.rpm = 100;
        level.trailerBoard.steerAngle = 20;
        Frame(100);
        Frame(100);
        // 100 rpm is 600 degrees a second, 12 a frame
        Assert.Equal(12, level.Find<WheelAlignmentScript>().transform.eulerAngles.x, 3);
        Assert.Equal(12, level.Find<trailerWheelAlignment>().transform.eulerAngles.x, 3);
        // Vector3.ToString rounds to two decimals, so this compares angles to that precision and
        // absorbs float error.
        Assert.Equal(new Vector3(0, 20, 0).ToString(), level.Find<wheelBoardAlignment>().transform.eulerAngles.ToString());
    }
}

public class SteeringTests
{
    private readonly Level level = new Level();

    // A finger 100 pixels from the wheel's centre (200, 200), at that many degrees clockwise from the top.
    private void Touch(TouchPhase phase, float degrees, float radius = 100)
    {
        float radians = degrees / Mathf.Rad2Deg;
        // fingerId 3 belongs to no camera drag in these tests.
        level.Frame(new Touch { fingerId = 3, phase = phase, position = new Vector2(200 + radius * MathF.Sin(radians), 200 + radius * MathF.Cos(radians)) });
    }

    [Fact]
    public void SweepingClockwiseSteersTheBusRight()
    {
        Touch(TouchPhase.Began, 0);
        Touch(TouchPhase.Moved, 45);
        Touch(TouchPhase.Moved, 90);
        // A quarter turn of the finger is expected to give 0.25, and the front wheels 35 × 0.25 =
        // 8.75 degrees.
        Assert.Equal(0.25f, level.steering.normalizedTurn, 4);
        Assert.Equal(35 * 0.25f, level.wheels[0].steerAngle, 3);
        Assert.Equal(35 * 0.25f, level.wheels[1].steerAngle, 3);
        // Back-wheel stiffness stays 1 here, where no gas is given.
        Assert.Equal(1, level.wheels[2].sidewaysFriction.stiffness);
    }

    [Fact]
    public void TheCabWheelTurnsWithTheTouchWheel()
    {
        Touch(TouchPhase.Began, 0);
        Touch(TouchPhase.Moved, -45);
        // A counter-clockwise 45 degrees reads back as 315, since eulerAngles lie in 0..360.
        Assert.Equal(360 - 45, level.Find<cabSteering>().transform.eulerAngles.y, 2);
    }

    [Fact]
    public void ATouchThatBeginsOffTheWheelTurnsNothing()
    {
        // At radius 300 the touch begins outside the wheel's 150 radius, so the later move is
        // ignored.
        Touch(TouchPhase.Began, 0, 300);
        Touch(TouchPhase.Moved, 45);
        Assert.Equal(0, level.steering.normalizedTurn);
    }

    [Fact]
    public void TheWheelStopsAtItsMaximumAndReturnsAfterTheFingerLifts()
    {
        Touch(TouchPhase.Began, 0);
        for (int degrees = 90; degrees <= 540; degrees += 90)
        {
            Touch(TouchPhase.Moved, degrees);
        }
        // Six quarter turns would be 1.5, but the turn stops at 1.
        Assert.Equal(1, level.steering.normalizedTurn);
        Touch(TouchPhase.Ended, 180);
        // After the lift the turn is expected to be only partly back; 25 more frames, half a
        // second, bring it to 0.
        Assert.InRange(level.steering.normalizedTurn, 0.5f, 0.99f);
        for (int i = 0; i < 25; i++)
        {
            level.Frame();
        }
        Assert.Equal(0, level.steering.normalizedTurn);
    }
}

public class CameraTests
{
    private readonly Level level = new Level();

    private void Drag(float dx, float dy, float x = 800, float y = 400) =>
        level.Frame(new Touch { fingerId = 4, phase = TouchPhase.Moved, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), deltaTime = Time.deltaTime });

    [Theory]
    [InlineData(typeof(cameraRotation))]
    [InlineData(typeof(cabCam))]
    public void StartPlacesTheCameraAndADragOrbitsItWithinThePitchLimits(Type type)
    {
        // level.Find returns Component, so dynamic lets one test body serve both camera types.
        dynamic camera = level.Find(type);
        Vector3 target = level.body.transform.position;
        // Start is expected to put the camera 6 units behind the target.
        Assert.Equal((target + new Vector3(0, 0, -6)).ToString(), camera.transform.position.ToString());
        Drag(10, 100);
        // 10 pixels are 4 degrees of yaw; the pitch stops at 30
        Assert.Equal(new Vector3(30, 4, 0).ToString(), camera.transform.eulerAngles.ToString());
        // At 30 degrees of pitch the height is 6 × sin 30 = 3.
        Assert.Equal(3, camera.transform.position.y - target.y, 4);
        Drag(0, -1000);
        // A large upward drag brings the camera straight above the target, still 6 away.
        Assert.Equal((target + new Vector3(0, 6, 0)).ToString(), camera.transform.position.ToString());
    }

    [Theory]
    [InlineData(typeof(cameraRotation))]
    [InlineData(typeof(cabCam))]
    public void NoOrbitOverTheGuiOnTheSteeringWheelOrWhilePaused(Type type)
    {
        Transform camera = level.Find(type).transform;
        Vector3 start = camera.position;
        // Marks the drag's fingerId 4 as over the GUI.
        EventSystem.current.pointersOverGui.Add(4);
        Drag(10, 0);
        EventSystem.current.pointersOverGui.Clear();
        // (200, 200) is the steering wheel's centre.
        Drag(10, 0, 200, 200);
        Time.timeScale = 0;
        Drag(10, 0);
        Assert.Equal(start, camera.position);
        Time.timeScale = 1;
        Drag(10, 0);
        // Only this last drag, unpaused and away from the GUI and the wheel, moves the camera.
        Assert.NotEqual(start, camera.position);
    }

    [Fact]
    public void DistanceEasesToMaxAboveSixtyDegreesAndBackToMin()
    {
        cameraRotation camera = level.Find<cameraRotation>();
        Drag(0, -1000);
        // Above 60 degrees the distance is expected to grow 0.1 a frame, so 30 frames are more
        // than enough to reach 8.
        Assert.Equal(6.1f, camera.distance, 4);
        for (int i = 0; i < 30; i++)
        {
            level.Frame();
        }
        Assert.Equal(8, camera.distance);
        Drag(0, 1000);
        Assert.Equal(7.9f, camera.distance, 4);
        for (int i = 0; i < 30; i++)
        {
            level.Frame();
        }
        Assert.Equal(6, camera.distance);
    }
}

public class WalkingTests
{
    [Fact]
    public void TheAxesWalkTheCharacterWhereItFacesAndJumpIsItsJump()
    {
        Level level = new Level();
        CharacterMotor motor = level.Find<CharacterMotor>();
        // Input.axes is shared static state; Level's constructor clears it for the next test.
        Input.axes["Vertical"] = 0.5f;
        level.Frame();
        // Facing +x: half the stick is a quarter of the speed
        Assert.Equal(new Vector3(0.25f, 0, 0).ToString(), motor.inputMoveDirection.ToString());
        Input.buttons.Add("Jump");
        level.Frame();
        level.Frame();
        Assert.True(motor.inputJump);
        Assert.True(motor.transform.position.y > 0);
        Assert.True(motor.transform.position.x > 0);
        // Facing +x, nothing moves the walker along z.
        Assert.Equal(0, motor.transform.position.z, 4);
    }
}

public class LevelEndTests
{
    private readonly Level level = new Level();

    [Fact]
    public void FourParkingTriggersInsideTheSpaceFinishAndPauseTheLevel()
    {
        // The obstacle is not tagged ParkingTrigger, so it must not count.
        level.Park(level.obstacle, true);
        for (int i = 0; i < 3; i++)
        {
            level.Park(level.parkingTriggers[i], true);
        }
        // Leaving and re-entering with the same trigger must not count twice; with three inside,
        // the level is not done yet.
        level.Park(level.parkingTriggers[2], false);
        level.Park(level.parkingTriggers[2], true);
        Assert.False(level.gui.donePanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        level.Park(level.parkingTriggers[3], true);
        Assert.True(level.gui.donePanel.activeSelf);
        Assert.False(level.gui.failedPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void HittingAnythingButTheGroundFailsAndPausesTheLevel()
    {
        // ground is tagged noHit, so this contact must not fail the level.
        level.Hit(level.ground);
        Assert.False(level.gui.failedPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        level.Hit(level.obstacle);
        Assert.True(level.gui.failedPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }
}
