/*
 * Collectible soul that homes in on the player. After a 0.2 second hold in the coroutine Start, it
 * moves toward a point half a unit above the player at Speed units per second whenever the game is
 * not paused. On touching the player collider it stops, becomes invisible and non-colliding, and
 * adds its value to the current soul count if the player is alive. It then plays its sound and
 * destroys itself when the clip ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Soul : MonoBehaviour
{
    GlobalVar Global;
    GameObject Player;
    AudioSource Audio;
    Vector2 Direction;
    Quaternion newRotation;
    public float Speed;
    public int SoulValue;
    public bool GladiaPower;
    bool Stop;

    /// <summary>
    /// Defaults: a speed of 15, and frozen until the delay in Start has passed.
    /// </summary>
    public Soul()
    {
        Speed = 15;
        Stop = true;
    }

    System.Collections.IEnumerator  Start()
    {
        Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
        Audio = GetComponent<AudioSource>();
        Player = GameObject.Find("Player");
        // With GladiaPower set, the value is replaced by the save's required-souls amount before
        // any pickup can happen.
        if (GladiaPower == true)
            SoulValue = Global.GameData.RequiredSouls;
        yield return new WaitForSeconds(0.2f);
        Stop = false;
    }

    void Update()
    {
        if (Global.Pause == false && Stop == false)
        {
            transform.position = Vector2.MoveTowards(transform.position, new Vector2(Player.transform.position.x, Player.transform.position.y + 0.5f), Speed * Time.deltaTime);
        }
    }

    System.Collections.IEnumerator OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "PlayerCollider")
        {
            Stop = true;
            int a = 0;
            GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, a);
            GetComponent<Collider2D>().enabled = false;
            if (Global.PlayerDeath == false)
            {
                // A nonzero count in key slot 34 adds 10 percent using integer division; for
                // example, 25 becomes 25 + 250 / 100 = 27.
                if (Global.GameData.KeyQuantity[34] != 0)
                    SoulValue = SoulValue + ((SoulValue * 10) / 100);

                Global.GameData.CurrSoulCount = Global.GameData.CurrSoulCount + SoulValue;
            }
            Audio.Play();
            // Waiting for the clip length before destroying lets the sound finish, since the soul
            // is already invisible and cannot be collected twice.
            yield return new WaitForSeconds(Audio.clip.length);
            Destroy(gameObject);
        }
    }
}
