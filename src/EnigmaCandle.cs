/*
 * Lights or puts out a candle when a player attack or skill attack touches it. The new state
 * depends on whether a fire-attack effect is active in the save data. When a lit flame goes out,
 * smoke shows for two seconds.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class EnigmaCandle : MonoBehaviour
{
    GlobalVar Global;
    
    GameObject Flame;
    GameObject Smoke;
    
    public System.Boolean FlameActive;
    
    public virtual void Start()
    {
        Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
        Flame = transform.Find("Flame").gameObject;
        Smoke = transform.Find("Smoke").gameObject;
    }
    
    /// <summary>
    /// This runs up to its yield during StartCoroutine, before FlameOnOff clears FlameActive. So
    /// smoke appears only when a flame that was lit goes out, and not while smoke is already
    /// showing.
    /// </summary>
    public virtual IEnumerator SetSmoke()
    {
        if (!this.Smoke.activeSelf && this.FlameActive)
        {
            this.Smoke.SetActive(true);
            yield return new WaitForSeconds(2);
            this.Smoke.SetActive(false);
        }
    }
    
    public virtual void FlameOnOff()
    {
        if (Global.GameData.EffectBonusFireAttack || Global.GameData.EffectAttackToFire)
        {
            Flame.SetActive(true);
            // The ignite sound plays only on the change from unlit to lit, not on repeated hits on
            // a lit candle.
            if(!this.FlameActive)
                Flame.GetComponent<AudioSource>().Play();
            FlameActive = true;
        }
        else
        {
            StartCoroutine(SetSmoke());
            Flame.SetActive(false);
            FlameActive = false;
        }
    }
    
    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "PlayerAttack" 
            || coll.gameObject.tag == "PlayerSkillAttack")
        {
           FlameOnOff();
        }
    }
}
