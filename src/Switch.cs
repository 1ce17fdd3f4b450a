/*
 * Lever that starts linked platforms. While the player collider is inside the trigger and the
 * player can interact, the interact input either starts every linked cage platform or elevator
 * along with its gear sound, or plays a refusal clip if the switch is inactive. During transit the
 * switch shows its pressed sprite and counts the platforms still moving each frame. When none
 * remain, it restores the idle sprite and, if the player is still there, the tip.
 */
using UnityEngine;

[System.Serializable]
public class Switch : MonoBehaviour
{
    GlobalVar Global;
    PlayerControl PlayerControl;
    public Transform[] Platforms;
    bool Touched, InTransit;
    float Velocity;
    public int ID;
    public bool PlatformsSwitch;
    public bool ElevatorSwitch, IsActive;
    public Sprite[] Images;
    public AudioClip[] Audios;
    SpriteRenderer Sprite;

    public Switch()
    {
        // Defaults to active; an elevator switch set inactive becomes active at start once its
        // save slot is set.
        IsActive = true;
    }

    void Start()
    {
        Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		PlayerControl = GameObject.Find("Player").GetComponent<PlayerControl>();
        Sprite = GetComponent<SpriteRenderer>();
		CheckIfSwitchIsActive();
    }

	public void CheckIfSwitchIsActive()
	{
		// ID is one-based into the save's switch array, and only elevator switches read it.
		if(ElevatorSwitch && !IsActive && Global.GameData.Switch[ID - 1])
			IsActive = true;
	}

    /// <summary>
    /// Update uses Audios[0] for activation and Audios[1] for refusal.
    /// </summary>
    public void PlayAudio(int Index)
    {
        GetComponent<AudioSource>().clip = Audios[Index];
        GetComponent<AudioSource>().Play();
    }

    void Update()
    {
        if (PlayerControl.PlayerCanInteract() == true)
        {
            // The keyboard interact key counts only when no joystick is connected, while the RB
            // button works either way; presses during transit are ignored.
            if (Touched && !InTransit)
				if ((Input.GetKeyDown(Global.GameControl.InteractKey) && !InputX.JoystickConnected) || Input.GetButtonDown(Global.GameControl.JoystickButtonRB))
                    if (IsActive)
                    {
                        PlayAudio(0);
                        transform.Find("Tip").gameObject.SetActive(false);
                        Sprite.sprite = Images[1];
                        InTransit = true;
                        // If both modes are set, each platform needs both a CagePlatform and an
                        // IronMaiden component, and every platform needs a Gear child with an
                        // AudioSource.
                        for (int i = 0; i < Platforms.Length; i++)
                        {
                            if (PlatformsSwitch)
                                Platforms[i].GetComponent<CagePlatform>().CanMove = true;
            
							if (ElevatorSwitch)
							{
								Platforms[i].GetComponent<IronMaiden>().CanMove = true;
								Platforms[i].GetComponent<IronMaiden>().StartMoving();
							}
								
                            Platforms[i].transform.Find("Gear").GetComponent<AudioSource>().Play();
                        }
                    }
                    else
                        PlayAudio(1);

            if (InTransit)
            {
                // Velocity counts the platforms still moving; for example, two of three still
                // moving gives 2, and only 0 ends the transit.
                Velocity = 0;
                for (int i = 0; i < Platforms.Length; i++)
                {
                    if (PlatformsSwitch && Platforms[i].GetComponent<CagePlatform>().CanMove)
                        Velocity = Velocity + 1;
                    if (ElevatorSwitch && Platforms[i].GetComponent<IronMaiden>().CanMove)
                        Velocity = Velocity + 1;
                }

                if (Velocity == 0)
                {
                    if (Touched)
                        transform.Find("Tip").gameObject.SetActive(true);
                    Sprite.sprite = Images[0];
                    InTransit = false;
                }
            }
        }
    }


    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "PlayerCollider")
        {
            // During transit the tip stays hidden, and the end of the transit shows it.
            if (!InTransit)
                transform.Find("Tip").gameObject.SetActive(true);
            Touched = true;
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "PlayerCollider")
        {
            transform.Find("Tip").gameObject.SetActive(false);
            Touched = false;
        }
    }
}
