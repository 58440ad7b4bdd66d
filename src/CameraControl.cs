/*
 * Turns drags over a UI element into first-person look. A horizontal drag yaws the shooter's
 * transform, and a vertical drag pitches the main camera through the running, clamped angle kept
 * in ControlY. Start disables the component until GameManager reports a shooter through
 * shooterCreated, and ShooterAlive then re-enables it and caches the shooter and camera
 * transforms.
 */
using UnityEngine;
using UnityEngine.EventSystems;


//Camera control script
public class CameraControl : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
	
	public enum RotationAxes {
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2,
	}
	
	//Game manager
	private GameManager gManager;
	//Referencs to all components and objects
	private Transform player;
	private Transform _camera;
	private ControlY conY;
	
	//Joystick
	private RectTransform joystickRect;
	private bool dragging;
	private Vector2 dragPos;
	private Vector2 offsetVector;

    private bool move;
    //public using for camere limit axes
    // Setting rotation to be MouseXandY as Default
    public RotationAxes axes = RotationAxes.MouseXAndY;

    private float rotationX;

    private int fingerId = -1;


    void Awake()
    {
		conY = FindObjectOfType(typeof(ControlY)) as ControlY;
    }
    void Start()
    {


		gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

		gManager.shooterCreated += ShooterAlive;
		if(Helpers.GetShooter() != null)
		{
			ShooterAlive();
		}
		else 
		{
			enabled = false;
		}
    }

	private void ShooterAlive()
	{
		enabled = true;
		player = Helpers.GetShooter().transform;
		_camera = gManager.MainCamera.transform;
	}

	private void OnDisabled()
	{
		gManager.shooterCreated -= ShooterAlive;
	}

	// PUBLIC PROPERTIES
	private float sensitivityTouch = .2f;

	public float Sensitivity
	{
		get { return sensitivityTouch; }
		set { sensitivityTouch = value; }
	}
	// PUBLIC PROPERTIES
	
	
	public void OnBeginDrag( PointerEventData eventData ) 
	{
		dragging = true;
		dragPos = eventData.position;
	}
	public void OnDrag( PointerEventData eventData ) 
	{
		if (eventData.position != dragPos) {
			offsetVector = eventData.position - dragPos;
			dragPos = eventData.position;

			// Both axes scale the pixel delta by sensitivity times 2, so with sensitivity 0.2 a
			// 10-pixel drag turns 4 degrees. RotationY adds the delta to its total rather than
			// replacing it.
			rotationX =  player.localEulerAngles.y + offsetVector.x * sensitivityTouch * 2;
			conY.RotationY = offsetVector.y * sensitivityTouch * 2;

			player.localEulerAngles = new Vector3(0, rotationX, 0);
			// The pitch is negated, so dragging up gives a negative X angle and the camera tilts
			// up.
			_camera.localEulerAngles = new Vector3(-conY.RotationY, 0, 0);
		} else {
			offsetVector =  Vector3.zero;
		}
	}
	public void OnEndDrag( PointerEventData eventData ) 
	{
		dragging = false;
	}

    void Update()
    {
        if (joystickRect == null)
        {
            // Looked up here because gManager is only assigned in Start.
            joystickRect = gManager.pnlJoystick.transform.GetComponent<RectTransform>();
        }

		// Picks up the shooter again after the old one is destroyed, once a new one exists.
		if (player == null && Helpers.GetShooter() != null) 
		{
			player = Helpers.GetShooter().transform;
		}
    }
}
