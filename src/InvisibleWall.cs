/*
 * A breakable wall that vanishes when a player attack hits it and stays gone through a 1-based
 * flag in GameData.InvisibleWalls, which Start checks.
 */
using UnityEngine;

[System.Serializable]
public class InvisibleWall : MonoBehaviour
{
    private GlobalVar Global;
    public float AlphaSPD = 2f;

    private bool Remove;
    private float AlphaCount = 1f;
    public int ID;

    // Use this for initialization
    public virtual void Start()
    {
        Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
        if (Global.GameData.InvisibleWalls[ID - 1])
            Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (Remove)
        {
            // Fades every child sprite from alpha 1 to 0 over AlphaSPD seconds, 2 seconds at the
            // default, then destroys the wall.
            AlphaCount -= Time.deltaTime / AlphaSPD;
            for (var i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(transform.GetChild(i).GetComponent<SpriteRenderer>().color.r, transform.GetChild(i).GetComponent<SpriteRenderer>().color.g, transform.GetChild(i).GetComponent<SpriteRenderer>().color.b, AlphaCount);
            }
            if (AlphaCount <= 0)
                Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "PlayerAttack" || coll.gameObject.tag == "PlayerSkillAttack")
        {
            Global.GameData.InvisibleWalls[ID - 1] = true;
            // Turning the collider off keeps later hits from playing the sound again.
            GetComponent<Collider2D>().enabled = false;
            GetComponent<AudioSource>().Play();
            Remove = true;
        }
    }
}
