/*
 * Telescope view that lets the player pan the main camera within a box around the player, with
 * arrow icons growing while their direction is held. Opening plays a menu sound and enables
 * movement. A back or telescope input starts Close, which after a short delay returns control to
 * the player, restores the HUD and camera following, and hides this object. While panning, the
 * player sprite is flipped to face the camera's side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TelescopeHUD: MonoBehaviour
{
    GlobalVar Global;
    GameObject Player;
    PlayerControl PlayerControl;
    Transform MainCamera;
    public float SPD;
    public float MaxDistanceX;
    public float MaxDistanceY;
    /// <summary>
    /// Indexed by direction: 0 left, 1 right, 2 up, 3 down.
    /// </summary>
    public Transform[] Arrows;
    int MoveH;
    int MoveV;
    public GameObject MenuSoundEffect;
    bool CanMove;

    public virtual void Start()
    {
        Global = ((GlobalVar)(GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar))));
        Player = GameObject.Find("Player");
        PlayerControl = (Player.GetComponent(typeof(PlayerControl)) as PlayerControl);
        MainCamera = Camera.main.transform;
    }

    public virtual void OnEnable()
    {
        // Each time the view opens movement is re-enabled, since Close turns it off.
        MenuSoundEffect.SendMessage("PlayAudio", 5);
        CanMove = true;
    }

    /// <summary>
    /// Camera following is restored on any disable, not only through Close.
    /// </summary>
    public virtual void OnDisable()
    {
        (MainCamera.GetComponent(typeof(MainCamera)) as MainCamera).IsFollowPlayer = true;
    }

    public virtual void Controls()
    {
        // Keyboard keys count only when no joystick is connected; axes and D-pad inputs count
        // either way, with a 0.1 dead zone.
        if((Input.GetKey(Global.GameControl.Up) && !InputX.JoystickConnected) || ((Input.GetAxis("Vertical") > 0.1f) || (Input.GetAxis(Global.GameControl.JoystickDPadY) > 0.1f) || Input.GetButton(Global.GameControl.JoystickDPadUp)))
        {
            // The upper limit allows one extra unit: with MaxDistanceY 3 and the player at y 0 the
            // camera can rise to 4 but descend only to -3. The check comes before the step, so it
            // can pass the limit by one frame's movement.
            if(MainCamera.position.y < Player.transform.position.y + MaxDistanceY + 1)
            {
                MainCamera.position = new Vector3
                (MainCamera.position.x, MainCamera.position.y + SPD * Time.deltaTime, MainCamera.position.z);
            }
            // Held arrows show at full size, released ones at 0.8.
            Arrows[2].localScale = new Vector2(1, 1);
        }
        else
        {
            Arrows[2].localScale = new Vector2(0.8f, 0.8f);
        }
        if((Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected) || ((Input.GetAxis("Vertical") < -0.1f) || (Input.GetAxis(Global.GameControl.JoystickDPadY) < -0.1f) || Input.GetButton(Global.GameControl.JoystickDPadDown)))
        {
            if(MainCamera.position.y > Player.transform.position.y - MaxDistanceY)
            {
                MainCamera.position = new Vector3
                (MainCamera.position.x, MainCamera.position.y - SPD * Time.deltaTime, MainCamera.position.z);
            }
            Arrows[3].localScale = new Vector2(1, 1);
        }
        else
        {
            Arrows[3].localScale = new Vector2(0.8f, 0.8f);
        }
        if((Input.GetKey(Global.GameControl.Right) && !InputX.JoystickConnected) || ((Input.GetAxis("Horizontal") > 0.1f) || (Input.GetAxis(Global.GameControl.JoystickDPadX) > 0.1f) || Input.GetButton(Global.GameControl.JoystickDPadRight)))
        {
            if(MainCamera.position.x < Player.transform.position.x + MaxDistanceX)
            {
                MainCamera.position = new Vector3
                (MainCamera.position.x + SPD * Time.deltaTime, MainCamera.position.y, MainCamera.position.z);
            }
            Arrows[1].localScale = new Vector2(1, 1);
        }
        else
        {
            Arrows[1].localScale = new Vector2(0.8f, 0.8f);
        }
        if((Input.GetKey(Global.GameControl.Left) && !InputX.JoystickConnected) || ((Input.GetAxis("Horizontal") < -0.1f) || (Input.GetAxis(Global.GameControl.JoystickDPadX) < -0.1f) || Input.GetButton(Global.GameControl.JoystickDPadLeft)))
        {
            if(MainCamera.position.x > Player.transform.position.x - MaxDistanceX)
            {
                MainCamera.position = new Vector3
                (MainCamera.position.x - SPD * Time.deltaTime, MainCamera.position.y, MainCamera.position.z);
            }
            Arrows[0].localScale = new Vector2(1, 1);
        }
        else
        {
            Arrows[0].localScale = new Vector2(0.8f, 0.8f);
        }
        // Close is a coroutine so the closing input is not read again by the player on the same
        // frame.
        if((Input.GetKeyDown(Global.GameControl.Back) || Input.GetKeyDown(Global.GameControl.TelescopeKey)) && !InputX.JoystickConnected || (Input.GetButtonDown(Global.GameControl.JoystickButtonB) || Input.GetButtonDown(Global.GameControl.JoystickButtonBack)))
        {
            StartCoroutine(Close());
        }
    }

    public virtual IEnumerator Close()
    {
        // Stops Controls at once, so input during the 0.1 second wait cannot pan or start Close
        // again.
        CanMove = false;
        yield return new WaitForSeconds(0.1f);
        PlayerControl.Stop = false;
        PlayerControl.Animator.SetBool("Telescope", false);
        MainCamera.Find("HUD").gameObject.SetActive(true);
        gameObject.SetActive(false);
        MenuSoundEffect.SendMessage("PlayAudio", 6);
        (MainCamera.GetComponent(typeof(MainCamera)) as MainCamera).IsFollowPlayer = true;
    }

    public virtual void Update()
    {
        if(CanMove)
        {
            Controls();
            // A 0.5 unit dead zone around the player keeps the sprite from flipping back and forth
            // when the camera is near centre; right of it faces scale -1, left faces 1.
            if(MainCamera.position.x > Player.transform.position.x + 0.5f)
            {
                Vector3 Scale = Player.transform.localScale;
                Scale.x = -1;
                Player.transform.localScale = Scale;
            }
            if(MainCamera.position.x < Player.transform.position.x - 0.5f)
            {
                Vector3 Scale = Player.transform.localScale;
                Scale.x = 1;
                Player.transform.localScale = Scale;
            }
        }
    }
}
