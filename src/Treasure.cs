/*
 * Acts as a chest tracked in the saved Treasures array by its 1-based ID. At start, an
 * already-opened chest shows its open sprite and removes this component. Otherwise the player
 * entering the trigger shows the tip and, for key chests, the key count. An interact press then
 * spawns loot through SpawnLoots or, for MiniGame chests, freezes the player and opens the
 * lock-pick UI, whose Unlock flag Update polls. SpawnLoots records the chest as opened and removes
 * the component.
 */
using UnityEngine;

[System.Serializable]
public class Treasure : MonoBehaviour
{
    //--{ Script }------
    GlobalVar Global;
    PlayerControl PlayerControl;
    GameSystem GameSystem;
    InfoLogSystem InfoLogSystem;
    BurgleMiniGames BurgleMiniGames;

    //--{ Parameter }------
    bool Touched;
    /// <summary>
    /// ID and KeyItemID are 1-based: ID 1 reads Treasures[0], and KeyItemID 1 reads KeyQuantity[0].
    /// </summary>
    public int ID;
    public int KeyItemID;
    /// <summary>
    /// When true, a press opens the chest without any key check.
    /// </summary>
    public bool None;
    public bool RequiredKey;
    public bool MiniGame;
    public bool IsFleshChest;

    //--{ Object }------
    public Sprite TresureOpen;
    public Sprite[] FleshKeyhole;
    public GameObject EquipItem;
    public GameObject KeyItem;
    public GameObject[] OtherItem;
    public AudioClip[] Audios;

    //---------------
    //--{ Main }------
    //---------------
	public virtual void Start ()
    {
        Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
        PlayerControl = GameObject.Find("Player").GetComponent<PlayerControl>() as PlayerControl;
        GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>() as GameSystem;
        InfoLogSystem = Camera.main.transform.Find("HUD").Find("InfoLogSystem").GetComponent<InfoLogSystem>() as InfoLogSystem;
        BurgleMiniGames = Camera.main.transform.Find("BurgleMiniGame").GetComponent<BurgleMiniGames>() as BurgleMiniGames;

        //場景啟動時,檢查該寶物是否被獲取,若無啟用正常模式,反之關閉正常模式並顯示已開啟寶物的模式
        if (Global.GameData.Treasures[ID-1] == true)
        {
            Destroy(transform.Find("Tip").gameObject);
            if (IsFleshChest)
                transform.Find("Keyhole").GetComponent<SpriteRenderer>().sprite = FleshKeyhole[1];
            GetComponent<SpriteRenderer>().sprite = TresureOpen;
            // Only this component is removed. The open sprite and keyhole stay on the object.
            Destroy(this); 
        }
    }

    //---------------
    //--{ Functions }-------
    //---------------
    //播放音效
    public virtual void PlayAudio(int Index)
    {
        // Index 0 is the opening sound and index 1 the locked sound, as used below.
        GetComponent<AudioSource>().clip = Audios[Index];
        GetComponent<AudioSource>().Play();
    }
    //生成寶物
    public virtual void SpawnLoots()
    {
        //--[物品]
        for (int i = 0; i < OtherItem.Length; i++)
            Instantiate(OtherItem[i], new Vector2(transform.position.x + Random.Range(-0.5f, 0.5f), transform.position.y + 0.5f),Quaternion.identity);

        //--[裝備]
        if (EquipItem !=null)
        {
            // The equipment and key item both spawn 1.5 units above the chest, and Obtain is
            // called on each right away.
            GameObject equ = Instantiate(EquipItem, new Vector2(transform.position.x, transform.position.y + 1.5f), Quaternion.identity) as GameObject;
            equ.GetComponent<Equip_KeyDrop>().Obtain();
        }

        //--[重要道具]
        if (KeyItem != null)
        {
            GameObject item = Instantiate(KeyItem, new Vector2(transform.position.x, transform.position.y  + 1.5f), Quaternion.identity) as GameObject;
            item.GetComponent<Equip_KeyDrop>().Obtain();
        }

        Global.GameData.Treasures[ID - 1] = true; //記錄該寶物已開啟
        GetComponent<SpriteRenderer>().sprite = TresureOpen;//寶物外觀變更
        PlayAudio(0); //播放取得寶物音效
        transform.Find("Tip").gameObject.SetActive(false); //关闭按键提示
        transform.Find("Effect").gameObject.SetActive(true); //打开開啟特效
        // Destroy takes effect after this frame, so the rest of the current Update still runs.
        Destroy(this); //關閉該腳本,避免重複開啟
    }

    //---------------
    //--{ On Events }-------
    //---------------
    public virtual void Update()
    {
        // The lock-pick game started at this chest (the player stands at it) opens it once it sets
        // Unlock; the result is taken, so it opens no other chest.
        if (MiniGame && Touched && BurgleMiniGames.Unlock)
        {
            BurgleMiniGames.Unlock = false;
            SpawnLoots();
        }

        bool IsPressUp = true;
        if (PlayerControl.PlayerCanInteract() == IsPressUp)//如果角色可以互動
            if ((Input.GetKeyDown(Global.GameControl.InteractKey) && !InputX.JoystickConnected) || Input.GetButtonDown(Global.GameControl.JoystickButtonRB))//按下指定按键
                if (Touched == true)
                {//有碰觸時,開啟寶物
                    // The chest opens when None is true, or when a key is required and at least
                    // one is held. For example, with None false, RequiredKey true and KeyQuantity
                    // 0, nothing opens. With None false and RequiredKey false, a press opens
                    // nothing, leaving such chests to the mini-game path.
                    if (None == false && ( RequiredKey == false || Global.GameData.KeyQuantity[KeyItemID - 1] <= 0))
                    {//情況1,道具數量不足,無法取得                                        
                    }
                    else
                    {//情況2,道具數量充足,取得寶物
                        SpawnLoots();//生成寶物
                        if(RequiredKey == true)
                            InfoLogSystem.HideLog1(); //關閉提示
                    }

                    if (RequiredKey == true && Global.GameData.KeyQuantity[KeyItemID - 1] == 0)//道具數量不足時,不取得寶物
                        PlayAudio(1);//播放無法取得寶物音效


                    //--[迷你遊戲]
                    if (MiniGame == true)
                    {
                        // Stops walking but keeps vertical velocity, so a falling player keeps
                        // falling while frozen.
                        PlayerControl.Animator.SetBool("Move", false);
                        PlayerControl.Animator.Play("Idle", -1, 0);
                        PlayerControl.Rigidbody2D.velocity = new Vector2(0, PlayerControl.Rigidbody2D.velocity.y);
                        PlayerControl.Stop = true;
                        Camera.main.transform.Find("BurgleMiniGame").gameObject.SetActive(true);
                    }
                }     
    }

    public virtual void OnTriggerEnter2D(Collider2D coll) {

        if (coll.gameObject.tag == "PlayerCollider") {

            //顯示按鍵提示       
            transform.Find("Tip").gameObject.SetActive(true);

            if (IsFleshChest == true)
                transform.Find("Keyhole").GetComponent<SpriteRenderer>().sprite = FleshKeyhole[1];
            if (Global.GameData.Treasures[ID - 1] == false && RequiredKey == true)
                InfoLogSystem.ShowLog1(GameSystem.KeyIcon[KeyItemID - 1], GameSystem.KeyNames[KeyItemID - 1] + " " + Global.GameData.KeyQuantity[KeyItemID - 1] + "/1", new Color32(208, 255, 120, 255));
            Touched = true;
        }
    }

    public virtual void OnTriggerExit2D(Collider2D coll) {
        if (coll.gameObject.tag == "PlayerCollider") {

            //隱藏按鍵提示       
            transform.Find("Tip").gameObject.SetActive(false);

            if (IsFleshChest == true)
                transform.Find("Keyhole").GetComponent<SpriteRenderer>().sprite = FleshKeyhole[0];
            if (RequiredKey == true)
                InfoLogSystem.HideLog1();
            Touched = false;
        }
    }
}
