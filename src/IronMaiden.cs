/*
 * Runs a lift: a platform shuttles between its ST and ET children and carries the player, while a
 * gear turns and chain links show or hide against LimitY. Standing on top sets CanInteract and
 * shows a tip; pressing interact freezes and hides the player, sets Global.DialogActive and starts
 * the ride. FixedUpdate moves the platform and player by a fixed step per tick until arrival, then
 * gives control back and flips the destination for the next ride.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class IronMaiden : MonoBehaviour
{
    private GlobalVar Global;
    private GameObject Player;
    private Rigidbody2D PlayerRb;
    private Animator PlayerAnim;
	private PlayerControl PlayerControl;
	
	private Collider2D PlatformCollider2D;
	
	private Transform StartTransform, EndTransform;
	private Transform Platform, Gear;
	public bool CanMove;
	/// <summary>
	/// Units per second; with a 0.02 s step, each tick moves 8 units.
	/// </summary>
	public float Speed = 400;
	public Transform StartTarget;
    public GameObject InactiveSwitch;

    /// <summary>
    /// Unit vector fixed when SetDestination runs, so the whole trip follows one straight line.
    /// </summary>
    private Vector3 Direction;
	private Transform Destination;
	
	public Transform LimitY, Chains;
	private bool CanInteract;
	public Sprite[] Images;
	private DialogUI DialogUI;

	private bool BottomSensor;
	
    // Use this for initialization
    public virtual void Start()
    {
		Global = ((GlobalVar)(GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar))));
        Player = GameObject.Find("Player");
		PlayerControl = Player.GetComponent<PlayerControl>();
        PlayerRb = Player.GetComponent<Rigidbody2D>();
        PlayerAnim = Player.GetComponent<Animator>();
		DialogUI = Camera.main.transform.Find("DialogUI").GetComponent<DialogUI>();

		StartTransform = transform.Find("ST");
		EndTransform = transform.Find("ET");
		Platform = transform.Find("Platform");
		PlatformCollider2D = Platform.GetComponent<Collider2D>();
		Gear = transform.Find("Gear").Find("Image");
		
		// The first ride heads to StartTarget; after that, rides alternate between ST and ET.
		SetDestination(StartTarget);
		ChainsSystem();
    }
	
    public virtual void SetDestination(Transform Dest)
	{
        Destination = Dest;
        Direction = (Destination.position - Platform.position).normalized;
	}
	
	public virtual IEnumerator PlayerStop(bool Stop)
	{
        if (CanInteract)
        {
            if (Stop)
            {
                PlayerRb.velocity = Vector2.zero;
                PlayerRb.isKinematic = true;
                // Centres the player horizontally on the platform before hiding them.
                Player.transform.position = new Vector3(Platform.position.x, Player.transform.position.y, Player.transform.position.z);
                Player.GetComponent<SpriteRenderer>().color = Player.GetComponent<SpriteRenderer>().color = new Color(Player.GetComponent<SpriteRenderer>().color.r, Player.GetComponent<SpriteRenderer>().color.g, Player.GetComponent<SpriteRenderer>().color.b, 0);
                Player.transform.Find("PlayerWeapons").gameObject.SetActive(false);
                Platform.transform.Find("Effect").gameObject.SetActive(true);
                PlayerControl.CollisionBox.SetActive(false);
                PlayerControl.Stop = true;
                PlayerControl.Animator.SetBool("Move", false);
                DialogUI.ShowBars(0.3f, false);
                Global.DialogActive = true;
                Camera.main.transform.Find("HUD").gameObject.SetActive(false);
				
            }
            else
            {
                DialogUI.HideBars(0.3f);
                Player.GetComponent<SpriteRenderer>().color = Player.GetComponent<SpriteRenderer>().color = new Color(Player.GetComponent<SpriteRenderer>().color.r, Player.GetComponent<SpriteRenderer>().color.g, Player.GetComponent<SpriteRenderer>().color.b, 1);
                Player.transform.Find("PlayerWeapons").gameObject.SetActive(true);
                // Waits out the 0.3 s bar animation before handing control back and turning
                // physics on again.
                yield return new WaitForSeconds(0.3f);
                Global.DialogActive = false;
                PlayerRb.isKinematic = false;
                Platform.transform.Find("Effect").gameObject.SetActive(false);
                PlayerControl.CollisionBox.SetActive(true);
                PlayerControl.Stop = false;
                Camera.main.transform.Find("HUD").gameObject.SetActive(true);
            }
        }
    }
	
	void ChainsSystem()
	{
		for (var i = 0; i < Chains.childCount; i++)
		{
			// Links above LimitY are hidden and those below are shown; a link exactly at LimitY
			// keeps its state.
			if (Chains.GetChild(i).transform.position.y > LimitY.position.y)
				Chains.GetChild(i).gameObject.SetActive(false);
			if (Chains.GetChild(i).transform.position.y < LimitY.position.y)
				Chains.GetChild(i).gameObject.SetActive(true);
		}
	}
	
	public virtual void StartMoving()
	{
		// Platform collider is off while moving, so OnCollisionExit2D ignores the exit and
		// CanInteract stays true for the ride.
		Platform.GetComponent<Collider2D>().enabled = false;
		Platform.GetComponent<SpriteRenderer>().sprite = Images[1];
		Platform.GetComponent<AudioSource>().Play();
		Gear.parent.GetComponent<AudioSource>().Play();
	}
	
	public virtual void RotateGear(float Val)
	{
		Gear.Rotate(new Vector3(0, 0, Val));
	}

    void Update()
     {
        if (CanInteract && (!CanMove && PlayerControl.PlayerCanInteract()))
        {
            // By operator precedence, the interact key counts only when no joystick is connected,
            // while the joystick RB button counts either way.
            if (Input.GetKeyDown(Global.GameControl.InteractKey) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonRB))
            {
                StartCoroutine(PlayerStop(true));
                StartMoving();
                Platform.transform.Find("Tip").gameObject.SetActive(false);
                CanMove = true;
            }
        }
    }
	
	void FixedUpdate()
	{
		if (CanMove)
		{
			// Arrives when less than one step remains; the platform is not snapped to the point,
			// so it stops up to one step short.
			if (!(Vector3.Distance(Platform.position, Destination.position) >= Speed * Time.deltaTime))
			{
				StartCoroutine(PlayerStop(false));
				Platform.GetComponent<Collider2D>().enabled = true;
				Platform.GetComponent<SpriteRenderer>().sprite = Images[0];
				// The next trip goes to StartTransform unless that was this trip's target, in
				// which case it goes to EndTransform.
				SetDestination(Destination != StartTransform ? StartTransform : EndTransform);
				Gear.parent.GetComponent<AudioSource>().Stop();
				CanMove = false;
			}
            // On the first moving tick, the linked switch's 1-based flag is set and the switch
            // rechecks itself; later ticks skip this because the flag is then true.
            if (CanMove && InactiveSwitch != null && Global.GameData.Switch[InactiveSwitch.GetComponent<Switch>().ID - 1] == false)
            {
                Global.GameData.Switch[InactiveSwitch.GetComponent<Switch>().ID - 1] = true;
                InactiveSwitch.GetComponent<Switch>().CheckIfSwitchIsActive();
            }
            if (CanMove)
			{
				ChainsSystem();
				Platform.transform.position += Direction * (Speed * Time.deltaTime);
				// The gear turns by -50 times the vertical part of each step, so up and down rides
				// spin it in opposite directions.
				RotateGear(-50 * Direction.y * (Speed * Time.deltaTime));
				if (CanInteract)
					Player.transform.position += Direction * (Speed * Time.deltaTime);
			}
		}
	}
	
	void OnCollisionStay2D(Collision2D coll)
	{
        if (coll.gameObject.tag == "Player")
        {
            // The player counts as standing on the lift only when their Foot is strictly above the
            // top of the platform collider.
            if (!(Player.transform.Find("Foot").position.y <= Platform.GetComponent<Collider2D>().bounds.max.y))
            {
                Platform.transform.Find("Tip").gameObject.SetActive(true);
                CanInteract = true;
            }
        }
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player" && PlatformCollider2D.enabled)
        {
            Platform.transform.Find("Tip").gameObject.SetActive(false);
            CanInteract = false;
        }
    }
}
