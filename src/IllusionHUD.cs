/*
 * Shows the equipped illusion's face icon and, while the illusion is summoned, an HP bar and
 * number read from the shared game data. An IllusionEquipID of 0 skips the icon and bar setup.
 * Other IDs, minus one, index IllusionFaces and IllusionMaxHP, and Update refreshes the icon every
 * frame regardless of pause.
 */
using UnityEngine;

[System.Serializable]
public class IllusionHUD : MonoBehaviour
{
    private GlobalVar Global;
    private GameObject BarBG;
    private SpriteRenderer Icon;
    private GameObject HPBar;
    private TextMesh HPText;
    private float Perc;
    private float CountTimeDMG;
    private int PrevHP;
    public Sprite[] IllusionFaces;
    

    public virtual void Start()
    {
        Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();

        BarBG = transform.Find("BarBG").gameObject;
        HPBar = BarBG.transform.Find("BarContainer").Find("Bar").gameObject;
        HPText = BarBG.transform.Find("BarContainer").Find("HPText").GetComponent<TextMesh>();
        Icon = transform.Find("Icon").GetComponent<SpriteRenderer>();
        
        if(Global.GameData.IllusionEquipID != 0)
        {
            Icon.sprite = IllusionFaces[Global.GameData.IllusionEquipID-1];
            BarBG.SetActive(true);
        }
    }

    public virtual void Update()
    {
        if(Global.GameData.IllusionEquipID != 0) Icon.sprite = IllusionFaces[Global.GameData.IllusionEquipID-1];

        if(Global.GameData.IllusionIsSummoned)
        {
            if(Global.GameData.IllusionEquipID != 0) BarBG.SetActive(true);
            // Example: 40 active HP against a maximum of 80 gives 50 and an x scale of 0.5.
            Perc = Global.GameData.IllusionActiveHP*100/Global.GameData.IllusionMaxHP[Global.GameData.IllusionEquipID-1];
            float scaleX = Perc/100;
            Vector3 localScale = HPBar.transform.localScale; 
            localScale.x = scaleX; 
            HPBar.transform.localScale = localScale;

            if(PrevHP != Global.GameData.IllusionActiveHP)
            {
                HPText.text = Global.GameData.IllusionActiveHP.ToString();
                PrevHP = Global.GameData.IllusionActiveHP;
            }
        }
        else
        {
            BarBG.SetActive(false);
            // Resetting the cache makes the number rewrite on the next summon, unless HP is 0 at
            // that point.
            PrevHP = 0;
        }

    }
}
