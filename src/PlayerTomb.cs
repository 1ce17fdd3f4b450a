/*
 * Pickup that gives back the player's stored souls. Touching it with the player collider only sets
 * a flag, which is never cleared on exit. On the next frame that is unpaused, with the player
 * alive and not stopped, it adds the stored count to the current soul count, clears the
 * stored-soul flag, logs the recovery with the soul sprite, plays the HUD sound and destroys
 * itself. A touch made during pause or death is therefore held until play resumes.
 */
using UnityEngine;

[System.Serializable]
public class PlayerTomb : MonoBehaviour
{
    GlobalVar Global;
    GameSystem GameSystem;
    PlayerControl PlayerControl;
    bool Touched;
    AudioSource PlayerSoulAudio;
    ItemsLogSystem ItemsLogScript;
    public Sprite SoulImage;

    void Start()
    {
        // All references are looked up by name at start, so GlobalVar, Player and the camera
        // children GameSystem and HUD must already exist.
        Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
        GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
        PlayerControl = GameObject.Find("Player").GetComponent<PlayerControl>();
        PlayerSoulAudio = Camera.main.transform.Find("HUD").Find("SoulsCountHUD").GetComponent<AudioSource>();
        ItemsLogScript = Camera.main.transform.Find("HUD").Find("ItemsLogSystem").GetComponent<ItemsLogSystem>();

    }

    void Update()
    {
        if (!Global.Pause && !Global.PlayerDeath && PlayerControl.Stop == false)
        {
            if (Touched)
            {
                Global.GameData.CurrSoulCount = Global.GameData.CurrSoulCount + Global.GameData.PlayerSoulCount;
                Global.GameData.PlayerSoul = false;
                // The log text is the game system's retrieved-spirits string followed by the
                // amount; for example, a stored count of 120 appends " (+120)".
                ItemsLogScript.AddItem(SoulImage, GameSystem.SpiritsRetrived + " (+" + Global.GameData.PlayerSoulCount + ")", new Color32(255, 255, 255, 255));
                ItemsLogScript.SpawnItemLog();
                Touched = false;
                PlayerSoulAudio.Play();
                Destroy(gameObject);
            }
        }

    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "PlayerCollider")
            Touched = true;
    }
}
