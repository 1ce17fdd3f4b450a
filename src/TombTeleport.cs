/*
 * Acts as a teleport point. While the player is inside its trigger, an interact press plays sound
 * and an effect, hides and freezes the player, and waits for the camera to report idle. It then
 * moves the player to Target, runs a camera tween of VideoTime plus one second, and finally plays
 * Target's appear animation. PlayerUnlock reverses what PlayerLock changes and returns both ends
 * to idle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TombTeleport : MonoBehaviour
{
    //--{ Script }------
    GlobalVar Global;
    Animator Animator;
    MainCamera MainCamera;
    AudioSource Audio;
    GameObject Player;
    Rigidbody2D PlayerRb;
    Animator PlayerAnim;
    PlayerControl PlayerControl;
    GameObject Effect;
    DialogUI DialogUI;

    //--{ Parameter }------
    public Transform Target; //傳送目標座標
    public int VideoTime; //畫面動畫時間
    /// <summary>
    /// Set by the trigger events and cleared after a press, so one press starts one teleport until
    /// the player re-enters the trigger.
    /// </summary>
    bool CanInteract; //開啟互動鎖

    //---------------
    //--{ Main }------
    //---------------
    public virtual void Start()
    {
        // Objects are looked up by name. If "GlobalVar", "Player", "DialogUI" or "Effect" is
        // absent, Start throws a NullReferenceException.
        Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
        Animator = GetComponent<Animator>();
        this.MainCamera = Camera.main.transform.GetComponent<MainCamera>() as MainCamera;
        Audio = GetComponent<AudioSource>();

        Player = GameObject.Find("Player");
        PlayerControl = Player.GetComponent<PlayerControl>() as PlayerControl;
        PlayerRb = Player.GetComponent<Rigidbody2D>();
        PlayerAnim = Player.GetComponent<Animator>();

        DialogUI = (DialogUI)Camera.main.transform.Find("DialogUI").GetComponent(typeof(DialogUI));
        Effect = transform.Find("Effect").gameObject;
    }

    //---------------
    //--{ Functions }-------
    //---------------
    //封鎖角色行動
    public virtual void PlayerLock()
    {
        PlayerRb.velocity = Vector2.zero;
        // Only alpha is set to 0, keeping the player's colour, so PlayerUnlock can restore
        // visibility by setting alpha back to 1.
        Player.GetComponent<SpriteRenderer>().color = new Color(Player.GetComponent<SpriteRenderer>().color.r, Player.GetComponent<SpriteRenderer>().color.g, Player.GetComponent<SpriteRenderer>().color.b, 0);
        Player.transform.Find("PlayerWeapons").gameObject.SetActive(false);
        PlayerControl.CollisionBox.SetActive(false);
        PlayerControl.Stop = true;
        PlayerControl.Animator.SetBool("Move", false);
        Target.GetComponent<Animator>().Play("TombTeleportInvisible", -1, 0);
        DialogUI.ShowBars(0.3f, false);
        Global.DialogActive = true;
        Camera.main.transform.Find("HUD").gameObject.SetActive(false);
    }

    //解除封鎖
    public virtual IEnumerator PlayerUnlock()
    {
        DialogUI.HideBars(0.3f);
        // Waits the same 0.3 s given to HideBars before restoring the player.
        yield return new WaitForSeconds(0.3f);
        float alpha = 1;
        Color newColor = Player.GetComponent<SpriteRenderer>().color;
        newColor.a = alpha;
        Player.GetComponent<SpriteRenderer>().color = newColor;
        Player.transform.Find("PlayerWeapons").gameObject.SetActive(true);
        Camera.main.transform.Find("HUD").gameObject.SetActive(true);
        MainCamera.IsFollowPlayer = true;
        PlayerControl.Stop = false;
        PlayerControl.CollisionBox.SetActive(true);
        Global.DialogActive = false;
        Animator.Play("TombTeleportIdle", -1, 0);
        Target.GetComponent<Animator>().Play("TombTeleportIdle", -1, 0);
    }

    //開始轉場到目標
    public virtual IEnumerator StartTransitionToTarget()
    {
        // Checks once per frame. The player is moved only after MainCamera reports idle.
        while (!MainCamera.IsCameraIdle)//等待攝影機復位
        {
            yield return null;
        }
        float posX = Target.position.x; //攝影機X動畫結束值
        Vector3 pos = Player.transform.position;
        pos.x = posX;
        Player.transform.position = pos;

        // The player ends up at Target's x and 0.6 units above Target's y.
        float posY = Target.position.y + 0.6f; //攝影機Y動畫結束值
        Vector3 pos2 = Player.transform.position;
        pos2.y = posY;
        Player.transform.position = pos2;
        
        MainCamera.IsFollowPlayer = false;
        MainCamera.TweenTime = VideoTime;
        MainCamera.DelayTime = 1;
        MainCamera.ReturnCamera(); //攝影機動畫重設值
        // For example, VideoTime 2 gives a wait of 2 + 1 = 3 seconds before Target appears.
        yield return new WaitForSeconds(MainCamera.TweenTime + MainCamera.DelayTime);//等待攝影機動畫重設值
        Target.GetComponent<Animator>().Play("TombTeleportAppear",-1, 0);
    }

    //顯示特效動畫
    public virtual IEnumerator ShowEffect()
    {
        Effect.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        Effect.SetActive(false);
    }
    //---------------
    //--{ On Events }-------
    //---------------
    public virtual void Update()
    {
        // IsPressUp is always true, so the test below just checks that PlayerCanInteract() returns
        // true.
        bool IsPressUp = true;
        if (CanInteract == true)//互動開啟鎖開啟時
            if (PlayerControl.PlayerCanInteract() == IsPressUp)//如果角色可以互動
                if ((Input.GetKeyDown(Global.GameControl.InteractKey) && !InputX.JoystickConnected) || Input.GetButtonDown(Global.GameControl.JoystickButtonRB)) {//按下指定按键
                    Audio.Play();
                    StartCoroutine(ShowEffect());
                    Animator.Play("TombTeleportDisappear",-1, 0);
                    transform.Find("Tip").gameObject.SetActive(false);
                    PlayerLock();
                    StartCoroutine(StartTransitionToTarget());
                    CanInteract = false; 
                }
    }

    public virtual void OnTriggerEnter2D(Collider2D coll) {

        // Only colliders tagged "PlayerCollider" enable interaction and show the tip.
        if (coll.gameObject.tag == "PlayerCollider") {
            CanInteract = true;         
            transform.Find("Tip").gameObject.SetActive(true); //顯示按鍵提示
        }
    }

    public virtual void OnTriggerExit2D(Collider2D coll) {
        if (coll.gameObject.tag == "PlayerCollider") {
            CanInteract = false;           
            transform.Find("Tip").gameObject.SetActive(false); //隱藏按鍵提示
        }
    }
}
