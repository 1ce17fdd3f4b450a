/*
 * Drives the player's HP, SP and energy bars and their "current/max" texts from the shared
 * GlobalVar game data. Start finds the bars, texts and face sprite by fixed child names and writes
 * the first texts. Each frame while the game is not paused, Update clamps every current value into
 * 0..max inside the global data itself. It then scales each bar's x by the current fraction,
 * rewrites a text only when its value differs from the cached one, and picks a face. The BarLight
 * methods are separate entry points that restart a flash animation on one bar.
 */
using UnityEngine;

[System.Serializable]
public class HPSPEnergyHUD : MonoBehaviour
{
    private GlobalVar Global;

    //Bars status
    private Transform HPBar;
    private Transform SPBar;
    private Transform EnergyBar;
    private SpriteRenderer PercivalFace;
    private float HPPerc;
    private float SPPerc;
    private float EnergyPerc;
    /// <summary>
    /// Faces are chosen by health band: index 0 above 50 percent, 1 above 20 up to 50, and 2 at 20
    /// or below, so the array needs at least three entries.
    /// </summary>
    public Sprite[] FaceImages;
    private float HPChangePerc;

    private TextMesh HPText, SPText, ENText;
    /// <summary>
    /// Last values written to each text, compared every frame so a string is rebuilt only on
    /// change.
    /// </summary>
    private int HPChange, SPChange, ENChange;

    public virtual void Start()
    {
        Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
        ScreenAdapter.LeftAnchor(transform, 1.6f);

        //HUD Config
        HPBar = transform.Find("HP").Find("HPBar");
        EnergyBar = transform.Find("EN").Find("ENBar");
        SPBar = transform.Find("SP").Find("SPBar");
        PercivalFace = transform.Find("PercivalFaceBG").Find("PercivalFace").GetComponent<SpriteRenderer>();

        //Text Config
        HPText = transform.Find("HP").Find("HPText").GetComponent<TextMesh>();
        SPText = transform.Find("SP").Find("SPText").GetComponent<TextMesh>();
        ENText = transform.Find("EN").Find("ENText").GetComponent<TextMesh>();

        // This second anchoring at 1.4 overrides the 1.6 above and matches the offset that Update
        // reapplies every frame.
        ScreenAdapter.LeftAnchor(transform, 1.4f);
        //Update text
        HPText.text = Global.GameData.PlayerCurrHP + "/" + Global.GameData.PlayerMaxHP;
        SPText.text = Global.GameData.PlayerCurrSP + "/" + Global.GameData.PlayerMaxSP;
        ENText.text = Global.GameData.PlayerCurrEnergy.ToString("F0") + "/" + Global.GameData.PlayerMaxEnergy;
    }

    public virtual void SetPercivalFace()
    {
        // Example: 30 of 120 HP gives 25, which falls in the middle band and shows FaceImages[1];
        // 60 of 120 gives exactly 50, which is not above 50, so it also shows the middle face.
        HPChangePerc = Global.GameData.PlayerCurrHP * 100 / Global.GameData.PlayerMaxHP;
        if(HPChangePerc > 50) PercivalFace.sprite = FaceImages[0];
        if(HPChangePerc <= 50 && HPChangePerc > 20) PercivalFace.sprite = FaceImages[1];
        if(HPChangePerc <= 20) PercivalFace.sprite = FaceImages[2];
    }

    /// <summary>
    /// Layer -1 plays the first state named BarLight on any layer, and normalized time 0 restarts
    /// it from the beginning even if it is already running.
    /// </summary>
    public virtual void HPBarLight(){ HPBar.GetComponent<Animator>().Play("BarLight", -1, 0);}
    public virtual void SPBarLight(){ SPBar.GetComponent<Animator>().Play("BarLight", -1, 0);}
    public virtual void ENBarLight(){ EnergyBar.GetComponent<Animator>().Play("BarLight", -1, 0);}


    public virtual void Update()
    {
        // Nothing below runs while paused, so the clamping, bars, texts and face all hold still
        // until the pause ends.
        if(!Global.Pause){
            ScreenAdapter.LeftAnchor(transform, 1.4f);
        //Max-Min attributes
        if(Global.GameData.PlayerCurrHP > Global.GameData.PlayerMaxHP)
            Global.GameData.PlayerCurrHP = Global.GameData.PlayerMaxHP;
        // Together with the check above, this writes the clamped HP back into the shared game
        // data, so other readers see HP kept within 0 to max once this HUD has run a frame.
        if(Global.GameData.PlayerCurrHP < 0)
            Global.GameData.PlayerCurrHP = 0;

        //HP bar
        if(Global.GameData.PlayerCurrHP >= 0)
        {
            // Example: 30 of 120 HP gives 25 and an x scale of 0.25, while the bar's own y and z
            // scale are kept.
            HPPerc = Global.GameData.PlayerCurrHP * 100 / Global.GameData.PlayerMaxHP;
            float scaleX = HPPerc/100;
            Vector3 localScale = HPBar.localScale;
            localScale.x = scaleX;
            HPBar.localScale = localScale;
        }
        else
        {
            int scaleX = 0;
            Vector3 localScale = HPBar.localScale;
            localScale.x = scaleX;
            HPBar.localScale = localScale;
        }

        if(HPChange != Global.GameData.PlayerCurrHP)
        {
            HPText.text = Global.GameData.PlayerCurrHP + "/" + Global.GameData.PlayerMaxHP;
            HPChange = Global.GameData.PlayerCurrHP;
        }
        


        //SP bar
        if(Global.GameData.PlayerCurrSP > Global.GameData.PlayerMaxSP)
            Global.GameData.PlayerCurrSP = Global.GameData.PlayerMaxSP;
        if(Global.GameData.PlayerCurrSP < 0)
            Global.GameData.PlayerCurrSP = 0;

        if(Global.GameData.PlayerCurrSP >= 0)
        {
            SPPerc = Global.GameData.PlayerCurrSP * 100 / Global.GameData.PlayerMaxSP;
            float scaleX = SPPerc/100;
            Vector3 localScale = SPBar.localScale;
            localScale.x = scaleX;
            SPBar.localScale = localScale;
        }
        else
        {
            int scaleX = 0;
            Vector3 localScale = SPBar.localScale;
            localScale.x = scaleX;
            SPBar.localScale = localScale;
        }

        if(SPChange != Global.GameData.PlayerCurrSP)
        {
            SPText.text = Global.GameData.PlayerCurrSP + "/" + Global.GameData.PlayerMaxSP;
            SPChange = Global.GameData.PlayerCurrSP;
        }


        //Energy bar
        if(Global.GameData.PlayerCurrEnergy > Global.GameData.PlayerMaxEnergy)
            Global.GameData.PlayerCurrEnergy = Global.GameData.PlayerMaxEnergy;
        if(Global.GameData.PlayerCurrEnergy < 0)
            Global.GameData.PlayerCurrEnergy = 0;

        if(Global.GameData.PlayerCurrEnergy >= 0)
        {
            EnergyPerc = Global.GameData.PlayerCurrEnergy * 100 / Global.GameData.PlayerMaxEnergy;
            float scaleX = EnergyPerc/100;
            Vector3 localScale = EnergyBar.localScale;
            localScale.x = scaleX;
            EnergyBar.localScale = localScale;
        }
        else
        {
            int scaleX = 0;
            Vector3 localScale = EnergyBar.localScale;
            localScale.x = scaleX;
            EnergyBar.localScale = localScale;
        }

        // ENChange holds energy truncated to int, but the check compares it with the unrounded
        // value, so a fractional energy counts as a change on each frame.
        if(ENChange != Global.GameData.PlayerCurrEnergy)
        {
            ENText.text = Global.GameData.PlayerCurrEnergy.ToString("F0") + "/" + Global.GameData.PlayerMaxEnergy;
            ENChange = (int)Global.GameData.PlayerCurrEnergy;
        }

        //Percival face expression
        SetPercivalFace();
        }
    }
}
