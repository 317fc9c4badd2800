/*
 * Turns raw input into per-frame flags and a movement direction that other scripts read through
 * MainInputControl. Update clears every flag, then fills them from the on-screen Joystick on
 * Android or from the keyboard on other platforms. Movement is relative to the camera's yaw, so
 * forward always moves away from the camera on the ground plane.
 */
using UnityEngine;

public class InputControl:MonoBehaviour {
    public static InputControl MainInputControl;

    public Texture reticle1;
    public Texture reticle2;

    public Vector2 ReticleLastPosition;
    public Vector2 ReticleSnapPosition;
    public Vector2 ReticlePosition;
    public Vector2 ReticlePositionInv;

    public Vector3 MoveDirection;
    public bool Jump;
    public bool Attack;
    public bool AttackHold;
    public bool Attack2;
    public bool Interact;
    public bool Throw;
    public bool CanInteract = false;

    float ShootTimer;
    public bool ShootAuto = false;
    public bool ShootSingle = false;

    
    public int ControlType=0;

    void Awake()
    {
        MainInputControl = this;
    }

	// Use this for initialization
	void Start () {
        Screen.showCursor = false;
        // All reticle positions start at the screen center, in pixels.
        ReticlePositionInv = 0.5f * new Vector2(Screen.width, Screen.height);
        ReticlePosition = 0.5f * new Vector2(Screen.width, Screen.height);
        ReticleLastPosition = 0.5f * new Vector2(Screen.width, Screen.height);
	}
	
	// Update is called once per frame
	void Update () {



        // Cleared every frame so a press counts only in the frame it is reported.
        MoveDirection = Vector3.zero;
        Jump = false;
        Attack = false;
        AttackHold = false;
        Attack2 = false;
        Interact = false;
        Throw = false;

        Vector3 forwardForce;
        Vector3 horizontalForce;
        forwardForce = CameraControl.MainCamera.transform.forward;
        // Dropping y and normalizing keeps a tilted camera from slowing ground movement.
        forwardForce.y = 0;
        forwardForce.Normalize();

        // Rotating forward by 90 degrees about Y gives the camera's right-hand direction on the
        // ground.
        horizontalForce = Quaternion.Euler(new Vector3(0, 90, 0)) * forwardForce;

        Quaternion yRotate = Quaternion.Euler(new Vector3(0, CameraControl.MainCamera.transform.eulerAngles.y, 0));

        if (Application.platform == RuntimePlatform.Android)
        {
            // The stick offset is rotated by the camera yaw. Normalizing then makes any tilt give
            // a full-length direction.
            MoveDirection = yRotate * new Vector3(Joystick.GeneralJoystick.StickOffset.x, 0, Joystick.GeneralJoystick.StickOffset.y);
            MoveDirection.Normalize();
            Jump = Joystick.GeneralJoystick.ButtonA.Pressed;
            Attack = Joystick.GeneralJoystick.ButtonB.Pressed;
            AttackHold = Joystick.GeneralJoystick.ButtonB.Hold;
            Attack2 = Joystick.GeneralJoystick.ButtonC.Pressed;
            Throw = Joystick.GeneralJoystick.ButtonD.Hold;
            Interact = Joystick.GeneralJoystick.ButtonE.Pressed;
        }
        else
        {
            // Up takes priority over Down, and Right over Left, when both keys of a pair are held.
            if (Input.GetKey(KeyCode.UpArrow))
            {
                MoveDirection += forwardForce;
            }
            else
            {
                if (Input.GetKey(KeyCode.DownArrow))
                {
                    MoveDirection += -forwardForce;
                }
            }

            if (Input.GetKey(KeyCode.RightArrow))
            {
                MoveDirection += horizontalForce;
            }
            else
            {
                if (Input.GetKey(KeyCode.LeftArrow))
                {
                    MoveDirection += -horizontalForce;
                }
            }
            // GetKeyDown is true only on the frame a key goes down. AttackHold and Throw use
            // GetKey so they stay true while the key is held.
            Jump = Input.GetKeyDown(KeyCode.Space);
            Attack = Input.GetKeyDown(KeyCode.Z);
            AttackHold = Input.GetKey(KeyCode.Z);
            Attack2 = Input.GetKeyDown(KeyCode.X);
            Throw = Input.GetKey(KeyCode.C);
            Interact = Input.GetKeyDown(KeyCode.V);
            // Keeps diagonals such as forward plus right at length 1. With no key pressed the
            // vector stays zero.
            MoveDirection.Normalize();
        }

    }

    void FixedUpdate()
    {
        // Cleared every physics step, so it stays true only while something sets it again.
        CanInteract = false;
    }

    void OnGUI()
    {
    }
}
