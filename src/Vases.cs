/*
 * Lets the player open a seed-selection window at an empty vase. OnTriggerStay2D and
 * OnTriggerExit2D track whether the player's collider is inside the trigger and show or hide the
 * Tip hint. Update waits for an interact press while that holds and no plant exists. It then opens
 * SeedsWindow for this vase, freezes the player and marks a dialog active. UnlockPlayer undoes the
 * freeze.
 */
using UnityEngine;

public class Vases : MonoBehaviour
{
    GlobalVar Global;
    GameObject Player;
    PlayerControl PlayerControl;

    GameObject SeedsWindow;
    public GameObject SpawnEffect;

    bool Touched;

    public GameObject SpawnedPlant;

    public void Start()
    {
        Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();

        Player = GameObject.Find("Player");
        PlayerControl = Player.GetComponent<PlayerControl>();

        SeedsWindow = Camera.main.transform.Find("SeedsWindow").gameObject;
    }
    /// <summary>
    /// Restores movement and the collision box that Update turned off when the window opened.
    /// </summary>
    public void UnlockPlayer()
    {
            PlayerControl.Stop = false;
            PlayerControl.CollisionBox.SetActive(true);        
    }
    public void Update()
    {
        bool True = true;

        if (PlayerControl.PlayerCanInteract() == True && Touched && SpawnedPlant == null)
        {
            // The && binds tighter than ||. The keyboard key counts only with no joystick
            // connected, while the RB button counts on its own.
            if (Input.GetKeyDown(Global.GameControl.InteractKey) && InputX.JoystickConnected == false || Input.GetButtonDown(Global.GameControl.JoystickButtonRB))
            {
                SeedsWindow.SetActive(true);
                // Tells the window which vase it was opened from.
                SeedsWindow.GetComponent<SeedsWindow>().Vase = gameObject;

                PlayerControl.Stop = true;
                PlayerControl.CollisionBox.SetActive(false);

                int zero = 0;
                // Clears horizontal speed but keeps vertical velocity, so a falling player still
                // falls.
                PlayerControl.Rigidbody2D.velocity = new Vector2(zero, PlayerControl.Rigidbody2D.velocity.y);

                PlayerControl.Animator.SetBool("Move", false);

                transform.Find("Tip").gameObject.SetActive(false);

                // Setting DialogActive stops OnTriggerStay2D from showing the tip again while the
                // window is open.
                Global.DialogActive = true;        
            }
        }
        

               
    }

    public void OnTriggerStay2D(Collider2D coll)
    {
        // The null check on SpawnedPlant means a planted vase never offers interaction again.
        if(coll.gameObject.tag == "PlayerCollider" && Global.DialogActive == false && SpawnedPlant == null)
        {
            Touched = true;

            transform.Find("Tip").gameObject.SetActive(true);
        }
    }
    public void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "PlayerCollider")
        {
            Touched = false;

            transform.Find("Tip").gameObject.SetActive(false);
        }

    }
}
