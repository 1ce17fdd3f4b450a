/*
 * Drives the boss health bar, a short hit flash and the boss name. Awake caches the children and
 * hides the HUD until something activates it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BossHUD : MonoBehaviour
{
    private GameSystem GameSystem;
    private Transform HPBar;
    private GameObject Effect;
    private TextMesh Name;
    private float Perc;
    public virtual void  Awake (){
        HPBar = transform.Find("Container").Find("BarContainer").Find("Bar");
        Effect = transform.Find("Effect").gameObject;
         GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
        Name = transform.Find("Name").GetComponent<TextMesh>();
        gameObject.SetActive(false);
    }

    public virtual void  SetHP ( int HP ,  int MaxHP ){
        // Integer division runs before the float conversion, so the bar moves in whole percents: 1
        // of 300 HP gives 0, and MaxHP 0 throws.
        Perc = HP * 100 / MaxHP;
        float BarHP = Perc/100;
        Vector3 ChildScale = HPBar.localScale;
        ChildScale.x = BarHP;
        HPBar.localScale = ChildScale;
    }

    /// <summary>
    /// Runs only through StartCoroutine and shows the flash for 0.2 s.
    /// </summary>
    public virtual IEnumerator ShowEffect (){
        Effect.SetActive(true);
        yield return new WaitForSeconds(0.2f);   
        Effect.SetActive(false);
    }

    public virtual void  SetName ( int ID ){
        Name.text = GameSystem.BossNames[ID];
    }
    
}
