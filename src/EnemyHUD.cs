/*
 * Shows an enemy's health bar only while the player is within 5 units and the enemy still has HP,
 * scaling the HPBar child's x to the remaining fraction.
 */
using UnityEngine;

[System.Serializable]
public class EnemyHUD : MonoBehaviour
{
    GlobalVar Global;

    Transform HPBar;
    
    float HPPerc;
    
    public virtual void Start()
    {
        Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
        HPBar = transform.Find("HPBar");
    }
    
    public virtual void SetHPBar(Vector2 PlayerPos, Transform EnemyPos, System.Int32 HP, System.Int32 MaxHP)
    {
        if (Vector2.Distance(transform.parent.position, PlayerPos) <= 5 && HP > 0)
        {
            // The HUD's parent copies the enemy's x scale, keeping the HUD's facing matched to the
            // enemy.
            transform.parent.localScale = new Vector3(EnemyPos.localScale.x, transform.parent.localScale.y, transform.parent.localScale.z);

            gameObject.SetActive(true);
            
            // This is integer maths before the float store: HP 37 of MaxHP 120 gives 3700/120 =
            // 30, so the bar scales to 0.30. MaxHP must be nonzero.
            HPPerc = HP*100/MaxHP;
            
            var Perc = HPPerc/100;

            HPBar.localScale = new Vector3(Perc, HPBar.localScale.y, HPBar.localScale.z);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
