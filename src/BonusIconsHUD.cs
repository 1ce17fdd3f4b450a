/*
 * Keeps the ordered list of active bonus icons and anchors the bar to the left screen edge each
 * frame.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BonusIconsHUD : MonoBehaviour
{
    private GlobalVar Global;
    public List<GameObject> IconsArray;

    public BonusIconsHUD(){
        IconsArray = new List<GameObject>();
    }
    public virtual void  Start (){
         bool IsActive = true;
        Global = GameObject.Find ("GlobalVar").GetComponent<GlobalVar>();
        ScreenAdapter.LeftAnchor( transform, 0 );

        for(int i = 0; i < transform.childCount; i++){
            // Every child must carry a BonusIcon; enabling it runs its OnEnable, which adds it to
            // IconsArray in child order.
            if(Global.GameData.ActiveBonus[(transform.GetChild(i).gameObject.GetComponent<BonusIcon>().ID)-1] == IsActive){
                transform.GetChild(i).gameObject.SetActive(true);
            }          
        }
    }

    // Update is called once per frame
    public virtual void  Update (){
        ScreenAdapter.LeftAnchor( transform, 0 );
    }
}
