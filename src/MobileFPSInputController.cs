using UnityEngine;

[RequireComponent(typeof (CharacterMotorCS))]
public class MobileFPSInputController : MonoBehaviour
{
    public string joystickID = "LeftJoystick";
    private GameManager gManager;
	private float h;
	[HideInInspector]
	public float v;
	private CharacterMotorCS motor;

    bool canUseTeleport = true;
    public bool CanUseTeleport
    {
        get { return this.canUseTeleport; }
        set
        {
            this.canUseTeleport = value;
            if (!value)
            {
                // Teleport turns back on 5 seconds after it is turned off. Setting it to false
                // again queues another reset without cancelling the earlier one.
                Invoke("ResetTeleport", 5f);
            }
        }
    }

    public bool inLadder = false;

    public void ResetLadder()
    {
        if (motor != null)
            motor.grounded = true;
    }

    void Awake()
    {
        // Disables control of remote networked players, except in single player.
        if (GetComponent<NetworkView>() != null && !GetComponent<NetworkView>().isMine && !Constants.IS_SINGLE_PLAYER)
        {
            enabled = false;
        }
        else
        {
            motor = GetComponent<CharacterMotorCS>();
        }

        // Runs even when the component is disabled.
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
    }
	
	void Update ()
	{
        // Walking reads the same static joystick value that MobileMouseLook uses for looking.
        Vector3 dir = JoystickUGUI.GetJoystickPositions();
        this.h = dir.x;
        this.v = dir.z;

        // Get the input vector from keyboard or analog stick
        Vector3 directionVector = new Vector3(this.h, 0, this.v);

        if (directionVector != Vector3.zero) {
                // Get the length of the directon vector and then normalize it
                // Dividing by the length is cheaper than normalizing when we already have the length anyway
                float directionLength = directionVector.magnitude;
                directionVector = directionVector / directionLength;
            
                // Make sure the length is no bigger than 1
                directionLength = Mathf.Min(1, directionLength);
            
                // Make the input vector more sensitive towards the extremes and less sensitive in the middle
                // This makes it easier to control slow speeds when using analog sticks
                directionLength = directionLength * directionLength;
            
                // Multiplay the normalized direction vector by the modified length
                directionVector = directionVector * directionLength;
            }
            
            // Apply the direction to the CharacterMotor
        motor.inputMoveDirection = transform.rotation * directionVector;


        if (!inLadder)
        {
            motor.onLadder = false;
            motor.inputMoveDirection = transform.rotation * directionVector;
		}
		else
		{
			// On a ladder, vertical stick input moves the player straight up or down along local Y
			// at 3 units per second, bypassing the motor.
			motor.grounded = false;
			motor.onLadder = true;
			transform.GetComponent<CharacterController>().Move(transform.TransformDirection(new Vector3(h,v,0)) * Time.deltaTime * 3);
		}

	}

    void ResetTeleport()
    {
        CanUseTeleport = true;
    }
}
