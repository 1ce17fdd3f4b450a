/*
 * Drives four status-effect meters (poison, burn, blind, doom) from values in the shared GlobalVar
 * game data, once per frame while play is active. Each SetStatus method caps its build-up value at
 * the matching resistance and sets the status flag there. It then drains the value by a fixed
 * share of the resistance per second, scales a bar to match, and slides the slot in or out. Poison
 * and burn deal timed damage while flagged. Doom cuts HP to a fraction of max the moment it fills.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StatusHUD: MonoBehaviour
{
    GlobalVar Global;
    GameObject Player;
    GameObject PoisonEffect;
    GameObject BurnEffect;
    GameObject BlindEffect;
    /// <summary>
    /// Indexed by status: 0 poison, 1 burn, 2 blind, 3 doom; each needs a BarBG/Bar child with the
    /// bar renderer.
    /// </summary>
    public GameObject[] StatusSlots;
    /// <summary>
    /// Per-second drain amounts, recomputed each frame from the current resistance.
    /// </summary>
    float PoisonPerc;
    float BurnPerc;
    float BlindPerc;
    float DoomPerc;
    Transform PoisonBar;
    Transform BurnBar;
    Transform BlindBar;
    Transform DoomBar;
    /// <summary>
    /// Slide speed of the slots in local units per second.
    /// </summary>
    public float SPD = 4;
    /// <summary>
    /// Index 0 is the idle bar sprite, index 1 is shown while the status flag is set.
    /// </summary>
    public Sprite[] BarSprite;
    /// <summary>
    /// Seconds accumulated toward the next damage tick; reset after each tick and when the effect
    /// ends.
    /// </summary>
    float PoisonCount;
    float BurnCount;
    SpriteRenderer PoisonBarSprite;
    SpriteRenderer BurnBarSprite;
    SpriteRenderer BlindBarSprite;

    public virtual void Start()
    {
        // All lookups are by object name, so GlobalVar, Player and its three effect children must
        // exist when Start runs.
        Global = ((GlobalVar)(GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar))));
        Player = GameObject.Find("Player");
        PoisonEffect = Player.transform.Find("PoisonEffect").gameObject;
        BurnEffect = Player.transform.Find("BurnEffect").gameObject;
        BlindEffect = Player.transform.Find("BlindEffect").gameObject;
        PoisonBar = StatusSlots[0].transform.Find("BarBG").Find("Bar");
        BurnBar = StatusSlots[1].transform.Find("BarBG").Find("Bar");
        BlindBar = StatusSlots[2].transform.Find("BarBG").Find("Bar");
        DoomBar = StatusSlots[3].transform.Find("BarBG").Find("Bar");
        PoisonBarSprite = PoisonBar.GetComponent<SpriteRenderer>();
        BurnBarSprite = BurnBar.GetComponent<SpriteRenderer>();
        BlindBarSprite = BlindBar.GetComponent<SpriteRenderer>();
        ScreenAdapter.RightAnchor(transform, 0f);
    }

    public virtual void SetStatusPoison()
    {
        // Reaching the resistance caps the value and turns the status on; the flag then stays on
        // while the value drains, until it reaches zero.
        if(Global.GameData.PoisonValue >= Global.GameData.PoisonResistence)
        {
            Global.GameData.PoisonValue = Global.GameData.PoisonResistence;
            Global.GameData.Poison = true;
        }
        if(Global.GameData.PoisonValue > 0)
        {
            // An active slot moves toward x = -0.62, at most SPD * deltaTime per frame.
            StatusSlots[0].transform.localPosition = Vector3.MoveTowards(StatusSlots[0].transform.localPosition, new Vector3(-0.62f, StatusSlots[0].transform.localPosition.y, 0), SPD * Time.deltaTime);
             // 1% of the resistance per second: with a resistance of 100 a capped bar drains 1 per
             // second and empties in about 100 seconds.
             PoisonPerc = Global.GameData.PoisonResistence * 1 / 100;
            Global.GameData.PoisonValue -= PoisonPerc * Time.deltaTime;
            // Bar width is the remaining fraction, e.g. 40 of 100 gives a scale of 0.4.
            var Perc = Global.GameData.PoisonValue / Global.GameData.PoisonResistence;
            Vector3 Scale = PoisonBar.transform.localScale;
            Scale.x = Perc;
            PoisonBar.transform.localScale = Scale;
        }
        else
        {
            // At zero or below, the slot slides back out to x = 0.62 and the value, bar, tick
            // timer, sprite and flag all reset.
            StatusSlots[0].transform.localPosition = Vector3.MoveTowards(StatusSlots[0].transform.localPosition, new Vector3(0.62f, StatusSlots[0].transform.localPosition.y, 0), SPD * Time.deltaTime);
            Global.GameData.PoisonValue = 0;
            var Perc = 0;
            Vector3 Scale = PoisonBar.transform.localScale;
            Scale.x = Perc;
            PoisonBar.transform.localScale = Scale;
            PoisonCount = 0;
            PoisonBarSprite.sprite = BarSprite[0];
            Global.GameData.Poison = false;  
        }
        if(Global.GameData.Poison == true)
        {
            PoisonBarSprite.sprite = BarSprite[1];
            // Damage comes in whole-second ticks: 20 HP each time the timer reaches 1 second, and
            // the effect object is shown.
            PoisonCount += Time.deltaTime;
            if(PoisonCount >= 1)
            {
                PoisonEffect.SetActive(true);
                Global.GameData.PlayerCurrHP -= 20;
                PoisonCount = 0;  
            }
        }
    }

    public virtual void SetStatusBurn()
    {
        if(Global.GameData.BurnValue >= Global.GameData.BurnResistence)
        {
            Global.GameData.BurnValue = Global.GameData.BurnResistence;
            Global.GameData.Burn = true;
        }
        if(Global.GameData.BurnValue > 0)
        {
            StatusSlots[1].transform.localPosition = Vector3.MoveTowards(StatusSlots[1].transform.localPosition, new Vector3(-0.62f, StatusSlots[1].transform.localPosition.y, 0), SPD * Time.deltaTime);
             // Burn drains 5% of its resistance per second, so a capped bar empties in about 20
             // seconds.
             BurnPerc = Global.GameData.BurnResistence * 5 / 100;
            Global.GameData.BurnValue -= BurnPerc * Time.deltaTime;
            var Perc = Global.GameData.BurnValue/Global.GameData.BurnResistence;
            Vector3 Scale = BurnBar.transform.localScale;
            Scale.x = Perc;
            BurnBar.transform.localScale = Scale;
        }
        else
        {
            StatusSlots[1].transform.localPosition = Vector3.MoveTowards(StatusSlots[1].transform.localPosition, new Vector3(0.62f, StatusSlots[1].transform.localPosition.y, 0), SPD * Time.deltaTime);
            Global.GameData.BurnValue = 0;
            var Perc = 0;
            Vector3 Scale = BurnBar.transform.localScale;
            Scale.x = Perc;
            BurnBar.transform.localScale = Scale;
            BurnCount = 0;
            BurnBarSprite.sprite = BarSprite[0];
            Global.GameData.Burn = false;  
        }
        if(Global.GameData.Burn == true)
        {
            BurnBarSprite.sprite = BarSprite[1];
            BurnCount += Time.deltaTime;
            if(BurnCount >= 1)
            {
                BurnEffect.SetActive(true);
                // Burn ticks cost 50 HP per second, against 20 for poison.
                Global.GameData.PlayerCurrHP -= 50;
                BurnCount = 0;  
            }
        }
    }

    public virtual void SetStatusBlind()
    {
        if(Global.GameData.BlindValue >= Global.GameData.BlindResistence)
        {
            Global.GameData.BlindValue = Global.GameData.BlindResistence;
            Global.GameData.Blind = true;
        }
        if(Global.GameData.BlindValue > 0)
        {
            StatusSlots[2].transform.localPosition = Vector3.MoveTowards(StatusSlots[2].transform.localPosition, new Vector3(-0.62f, StatusSlots[2].transform.localPosition.y, 0), SPD * Time.deltaTime);
             // Blind drains 3% per second, about 33 seconds from full.
             BlindPerc = Global.GameData.BlindResistence * 3 / 100;
            Global.GameData.BlindValue -= BlindPerc * Time.deltaTime;
            var Perc = Global.GameData.BlindValue/Global.GameData.BlindResistence;
            Vector3 Scale = BlindBar.transform.localScale;
            Scale.x = Perc;
            BlindBar.transform.localScale = Scale;
        }
        else
        {
            StatusSlots[2].transform.localPosition = Vector3.MoveTowards(StatusSlots[2].transform.localPosition, new Vector3(0.62f, StatusSlots[2].transform.localPosition.y, 0), SPD * Time.deltaTime);
            // Blind has no damage tick; its effect object is tied directly to the flag, hidden
            // here and shown below while flagged.
            BlindEffect.SetActive(false);
            Global.GameData.BlindValue = 0;
            var Perc = 0;
            Vector3 Scale = BlindBar.transform.localScale;
            Scale.x = Perc;
            BlindBar.transform.localScale = Scale;
            BlindBarSprite.sprite = BarSprite[0];
            Global.GameData.Blind = false;
        }
        if(Global.GameData.Blind == true)
        {
            BlindEffect.SetActive(true);
            BlindBarSprite.sprite = BarSprite[1];
        }
    }

    public virtual void SetStatusDoom()
    {
        if(Global.GameData.DoomValue >= Global.GameData.DoomResistence)
        {
            Global.GameData.DoomValue = Global.GameData.DoomResistence;
            // Doom filling sets current HP to 5% of max HP, e.g. 1000 max gives 50.
            Global.GameData.PlayerCurrHP = Global.GameData.PlayerMaxHP*5/100;
            Global.GameData.Doom = true;
        }
        // The upper bound excludes the capped value, so a doom that just filled drops into the
        // else branch in the same call: the value resets to 0 and the flag clears at once.
        if(Global.GameData.DoomValue > 0 && Global.GameData.DoomValue < Global.GameData.DoomResistence)
        {
            StatusSlots[3].transform.localPosition = Vector3.MoveTowards(StatusSlots[3].transform.localPosition, new Vector3(-0.62f, StatusSlots[3].transform.localPosition.y, 0), SPD * Time.deltaTime);
             DoomPerc = Global.GameData.DoomResistence * 1 / 100;
            Global.GameData.DoomValue -= DoomPerc * Time.deltaTime;
            var Perc = Global.GameData.DoomValue/Global.GameData.DoomResistence;
            Vector3 Scale = DoomBar.transform.localScale;
            Scale.x = Perc;
            DoomBar.transform.localScale = Scale;
        }
        else
        {
            StatusSlots[3].transform.localPosition = Vector3.MoveTowards(StatusSlots[3].transform.localPosition, new Vector3(0.62f, StatusSlots[3].transform.localPosition.y, 0), SPD * Time.deltaTime);
            Global.GameData.DoomValue = 0;
            var Perc = 0;
            Vector3 Scale = DoomBar.transform.localScale;
            Scale.x = Perc;
            DoomBar.transform.localScale = Scale;
            Global.GameData.Doom = false;
        }
    }

    public virtual void Update()
    {
        // Meters neither drain nor tick while paused, after death, or during dialog.
        if(!Global.Pause)
        {
            if(!Global.PlayerDeath)
            {
                if(!Global.DialogActive)
                {
                    // Immunities zero the values before the SetStatus calls, so those bars drop to
                    // empty and their slots slide out in this same frame.
                    if(Global.GameData.EffectPBBImmunity == true)
                    {
                        Global.GameData.PoisonValue = 0;
                        Global.GameData.BurnValue = 0;
                        Global.GameData.BlindValue = 0;
                    }
                    if(Global.GameData.EffectDoomImmunity == true)
                    {
                        Global.GameData.DoomValue = 0;
                    }
                    SetStatusPoison();
                    SetStatusBurn();
                    SetStatusBlind();
                    SetStatusDoom();
                    ScreenAdapter.RightAnchor(transform, 0f);
                }
            }
        }
        // Checked outside the gating so the visual effects are hidden whenever dialog is open.
        if(Global.DialogActive)
        {
            BurnEffect.SetActive(false);
            PoisonEffect.SetActive(false);
            BlindEffect.SetActive(false);
        }
    }
}
