/*
 * Leaves a timed puddle that poisons the player on contact and is destroyed TimeToLive seconds
 * after Start. After each hit its trigger is switched off, and Update switches it back on at the
 * next whole second of its own running count, so repeat hits are spaced out.
 */
using UnityEngine;

[System.Serializable]
public class ZombiePukeRemain : MonoBehaviour
{
    GlobalVar Global;
    
    Collider2D Collider2D;
    
    float Count;
    
    public float TimeToLive = 5;

    public virtual void Start()
    {
        this.Global = (GlobalVar) GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
        this.Collider2D = this.GetComponent<Collider2D>();
        MonoBehaviour.Destroy(this.gameObject, this.TimeToLive);
    }
    
    public virtual void Update()
    {
        this.Count += Time.deltaTime;

        // Count runs continuously, so after a hit the trigger returns after anywhere up to one
        // second, not a full second from the hit.
        if (this.Count >= 1)
        {
            this.Collider2D.enabled = true;
            this.Count = 0;
        }
    }
    
    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "PlayerCollider")
        {
            // Poison build-up is added only while the player is not already poisoned, but the
            // trigger is switched off either way.
            if(!this.Global.GameData.Poison)
                this.Global.GameData.PoisonValue += 250;
            
            this.Collider2D.enabled = false;
        }
    }
}
