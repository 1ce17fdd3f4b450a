/*
 * Opens a tutorial page when the player presses interact inside this trigger. It freezes the
 * player (DialogActive, Stop, zero horizontal velocity, collision box off), hides the HUD and tip,
 * then shows the camera's Tutorial window set to TutorialIndex.
 */
using UnityEngine;

[System.Serializable]
public class TutoralBlock : MonoBehaviour
{
    //--{ Script }------
    GlobalVar Global;
    PlayerControl PlayerControl;

    //--{ Parameter }------
    bool Touched;
    /// <summary>
    /// Passed to SetTutorial on the Tutorial window and defaults to 1.
    /// </summary>
    public int TutorialIndex = 1;

    //--{ Object }------
    GameObject Tip;
    GameObject TutorialWindow;

    //---------------
    //--{ Main }------
    //---------------
    public virtual void Start()
    {
        Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
        PlayerControl = GameObject.Find("Player").GetComponent<PlayerControl>() as PlayerControl;
        Tip = transform.Find("Tip").gameObject;
        // Transform.Find also returns inactive children, so the window can start hidden and be
        // found here.
        TutorialWindow = Camera.main.transform.Find("Tutorial").gameObject;
    }

    //---------------
    //--{ On Events }-------
    //---------------
    public virtual void Update()
    {
        bool IsPressUp = true;
        // Touched is set only while a "PlayerCollider" is inside the trigger.
        if (Touched == true)
            if (PlayerControl.PlayerCanInteract() == IsPressUp)//如果角色可以互動
                if ((Input.GetKeyDown(Global.GameControl.InteractKey) && !InputX.JoystickConnected) || Input.GetButtonDown(Global.GameControl.JoystickButtonRB))//按下指定按键
                {
                    Global.DialogActive = true;
                    PlayerControl.Stop = true;
                    // Horizontal motion stops, but vertical velocity is kept.
                    PlayerControl.Rigidbody2D.velocity = new Vector2(0, PlayerControl.Rigidbody2D.velocity.y);
                    PlayerControl.CollisionBox.SetActive(false);
                    PlayerControl.Animator.SetBool("Move", false);
                    Camera.main.transform.Find("HUD").gameObject.SetActive(false);
                    Tip.SetActive(false);
                    // The window is activated before SetTutorial is called on it.
                    TutorialWindow.SetActive(true);
                    TutorialWindow.GetComponent<Tutorial>().SetTutorial(TutorialIndex);
                }
    }

    public virtual void OnTriggerEnter2D(Collider2D coll) {
        if (coll.gameObject.tag == "PlayerCollider") {
            Touched = true;
            Tip.SetActive(true);
        }
    }

    public virtual void OnTriggerExit2D(Collider2D coll) {
        if (coll.gameObject.tag == "PlayerCollider") {
            Touched = false;
            Tip.SetActive(false);
        }
    }
}
