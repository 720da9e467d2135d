/*
 * Builds a fresh level for each run: the constructor resets the engine's shared static state,
 * makes every object through Create so it lands in objects, links the scripts' public fields, and
 * sends Awake and then Start. Frame, Hit and Park then act for the engine during play, each
 * delivering its message by name through SendMessage, and Find hands callers the first component
 * of a type. Creation order is the order in which every object receives each message.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

// Plays the engine's part for one level: creates its objects from the scripts, wires their fields as the
// scene would, calls Awake and Start, then per frame FixedUpdate and Update, and reports the contacts.
public class Level
{
    /// <summary>
    /// Every object made by Create, in creation order; Send and Find walk this list in that order.
    /// </summary>
    public readonly List<GameObject> objects = new List<GameObject>();
    public readonly controlScript gui;
    public readonly TouchSteering steering;
    public readonly Rigidbody body;
    public readonly DriveScript drive;
    /// <summary>
    /// Indexed front left, front right, back left, back right, as assigned to DriveScript below.
    /// </summary>
    public readonly WheelCollider[] wheels = new WheelCollider[4];
    /// <summary>
    /// One per wheel, each on an object tagged ParkingTrigger; Park hands one of them to the
    /// parking space.
    /// </summary>
    public readonly Collider[] parkingTriggers = new Collider[4];
    public readonly Rigidbody trailer;
    public readonly WheelCollider trailerWheel, trailerBoard;
    public readonly GameObject space;
    /// <summary>
    /// ground is tagged noHit, while obstacle keeps the default tag; Hit reports either one as a
    /// collision of the bus.
    /// </summary>
    public readonly Collider ground, obstacle;

    public Level()
    {
        // Time and Input are static and shared by every Level, so each one resets them. At 0.02
        // seconds a frame there are 50 frames a second. A time scale of 0 left by an earlier
        // finished level goes back to 1.
        Time.deltaTime = 0.02f;
        Time.timeScale = 1;
        // Starts at 0 so that a change made by Awake can be seen.
        Screen.sleepTimeout = 0;
        Input.touches = new Touch[0];
        Input.axes.Clear();
        Input.buttons.Clear();
        // A new EventSystem drops pointers that an earlier run marked as over the GUI.
        EventSystem.current = new EventSystem();

        gui = Create().AddComponent<controlScript>();
        gui.donePanel = new GameObject();
        gui.donePanel.SetActive(false);
        gui.failedPanel = new GameObject();
        gui.failedPanel.SetActive(false);

        steering = Create().AddComponent<TouchSteering>();
        // Touches are measured from this centre; a touch 300 pixels away lies outside the 150
        // radius.
        steering.center = new Vector2(200, 200);
        steering.radius = 150;

        body = Create().AddComponent<Rigidbody>();
        body.transform.position = new Vector3(0, 1, 20);
        drive = body.gameObject.AddComponent<DriveScript>();
        // Six ratios, the first 4.31; the tests expect 100 wheel rpm in the first gear to give 431
        // engine rpm.
        drive.GearRatio = new float[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };
        drive.steeringInput = steering;
        drive.ingame = gui;
        drive.centerOfM = Create().transform;
        // The tests expect Start to copy this into body.centerOfMass.
        drive.centerOfM.localPosition = new Vector3(0, -0.8f, 0.5f);
        for (int i = 0; i < 4; i++)
        {
            wheels[i] = Create().AddComponent<WheelCollider>();
            Create().AddComponent<WheelAlignmentScript>().CorrespondingCollider = wheels[i];
            // Created in the same loop, so objects interleaves wheel, mesh and trigger, and
            // Find<WheelAlignmentScript> returns the front-left mesh.
            parkingTriggers[i] = Create("ParkingTrigger").AddComponent<Collider>();
        }
        drive.FrontLeftWheel = wheels[0];
        drive.FrontRightWheel = wheels[1];
        drive.BackLeftWheel = wheels[2];
        drive.BackRightWheel = wheels[3];
        Create().AddComponent<cabSteering>().wheelDegree = steering;
        body.gameObject.AddComponent<AudioSource>();
        body.gameObject.AddComponent<engineSound>().bus = drive;
        body.gameObject.AddComponent<hitSomething>().guiController = gui;

        cameraRotation orbitCamera = Create().AddComponent<cameraRotation>();
        orbitCamera.target = body.transform;
        orbitCamera.steeringWheel = steering;
        cabCam cabCamera = Create().AddComponent<cabCam>();
        cabCamera.target = body.transform;
        cabCamera.steeringWheel = steering;

        trailer = Create().AddComponent<Rigidbody>();
        setMass trailerMass = trailer.gameObject.AddComponent<setMass>();
        trailerMass.centerOfMass = Create().transform;
        trailerMass.centerOfMass.localPosition = new Vector3(0, -0.5f, -1);
        trailerWheel = Create().AddComponent<WheelCollider>();
        Create().AddComponent<trailerWheelAlignment>().CorrespondingCollider = trailerWheel;
        trailerBoard = Create().AddComponent<WheelCollider>();
        Create().AddComponent<wheelBoardAlignment>().CorrespondingCollider = trailerBoard;

        space = Create();
        space.AddComponent<Parkingspace>().controllerGui = gui;
        ground = Create("noHit").AddComponent<Collider>();
        obstacle = Create().AddComponent<Collider>();

        GameObject walker = Create();
        walker.AddComponent<CharacterMotor>();
        walker.AddComponent<FPSInputController>();
        // A quarter turn about y makes the walker's forward +x, which the walking test relies on.
        walker.transform.rotation = Quaternion.Euler(0, 90, 0);

        // All objects get Awake before any gets Start; an object created after this gets neither.
        Send("Awake");
        Send("Start");
    }

    private GameObject Create(string tag = "Untagged")
    {
        GameObject created = new GameObject { tag = tag };
        objects.Add(created);
        return created;
    }

    /// <summary>
    /// The first component of that type in creation order; First throws InvalidOperationException
    /// when no object has one.
    /// </summary>
    public Component Find(System.Type type) => objects.Select(o => o.GetComponent(type)).First(c => c != null);

    public T Find<T>() where T : Component => (T)Find(typeof(T));

    /// <summary>
    /// The touches, or none when called without arguments, stay in Input until the next Frame.
    /// FixedUpdate reaches every object before any object gets Update.
    /// </summary>
    public void Frame(params Touch[] touches)
    {
        Input.touches = touches;
        Send("FixedUpdate");
        Send("Update");
    }

    private void Send(string message) => objects.ForEach(o => o.SendMessage(message));

    public void Hit(Collider other) => body.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other.gameObject });

    /// <summary>
    /// The space object receives the trigger collider as the message argument; the same trigger may
    /// be sent repeatedly.
    /// </summary>
    public void Park(Collider trigger, bool inside) => space.SendMessage(inside ? "OnTriggerEnter" : "OnTriggerExit", trigger);
}
