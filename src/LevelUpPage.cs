/*
 * Runs a bonfire level-up screen where the player spends souls one level at a time on six
 * attributes, previews the derived stats and either commits or abandons the result. OnEnable
 * copies the saved values from GlobalVar.GameData into private working fields and fills the
 * on-screen labels. Update then calls Controls each frame, unless the result or help overlay is
 * open. Right and Left buy or refund one point on the selected attribute; each step goes through a
 * matching *Statistic method that adjusts the derived stats, and CheckAll refreshes the preview
 * column. Confirm writes the working fields back to GameData, and Close hands control back to
 * BonfireMenu.
 */
using UnityEngine;
using System;

[System.Serializable]
public class LevelUpPage : MonoBehaviour
{
    /// <summary>
    /// Found by object name in OnEnable; its GameData is both the source of every starting value
    /// and the place all changes are written on confirm.
    /// </summary>
    GlobalVar Global;


    GameSystem GameSystem;
    /// <summary>
    /// Scanned after a confirmed level-up, and Equip() is called again on the button whose weapon
    /// IDs match the saved equipment.
    /// </summary>
    public GameObject[] EquipButtons;
    /// <summary>
    /// Highlight objects switched on and off by ShowStatusLight; index 0 is lit for every selection
    /// and the highest index used is 13, so the array needs at least 14 entries.
    /// </summary>
    public GameObject[] StatusLight;
    public GameObject MenuSoundEffect;
    BonfireMenu BonfireMenu;
    public GameObject LVSection;
    public GameObject AttributeSection;
    public GameObject StatusSection;
    /// <summary>
    /// Vertical intent for this frame (-1 down, 0 idle, 1 up), recomputed in Controls; Pressed and
    /// Count turn a held direction into one step about every 0.18 s.
    /// </summary>
    int MoveV;
    bool Pressed;
    float Count;
    /// <summary>
    /// Horizontal intent with its own repeat gate (Pressed2, Count2), kept apart from the vertical
    /// one so both directions can be held at once.
    /// </summary>
    int MoveH;
    bool Pressed2;
    float Count2;
    /// <summary>
    /// One-shot requests set by the horizontal repeat gate and handled later in the same Controls
    /// call; Right is cleared after it is handled and Left after its refund, so each repeat step
    /// buys or refunds at most one point.
    /// </summary>
    bool Left;
    bool Right;
    float LastX;

    /// <summary>
    /// Selected attribute, kept in the range 1 to 6 by Controls: 1 Life, 2 Stamina, 3 Resistence, 4
    /// Strength, 5 Dexterity, 6 Alchemy, matching the purchase and refund switches. OnEnable sets
    /// it back to 1 each time the page opens.
    /// </summary>
    public int IDCount = 1;


    /// <summary>
    /// Working copy of the player's level and stats. Every *Point field is loaded from GameData in
    /// OnEnable, changed only while spending or refunding, and written back only when the player
    /// confirms, so closing the page without confirming leaves GameData unchanged.
    /// </summary>
    int LVPoint;
    int LifePoint;
    int StaminaPoint;
    int ResistencePoint;
    int StrengthPoint;
    int DexterityPoint;
    int AlchemyPoint;
    int HPPoint;
    int SPPoint;
    int EnergyPoint;
    /// <summary>
    /// Float because AlchemyStatistic adds it in steps of 1 or 0.5.
    /// </summary>
    float ItemPoint;
    /// <summary>
    /// The float fields here change in tenths (0.1f to 0.5f), so they pick up float error; CheckAll
    /// compares them rounded to one decimal and the confirm step saves them rounded.
    /// </summary>
    int ATKPoint; float CriticChancePoint; float CriticPoint; float DMGPoint; float FireDMGPoint;
    int PoisonPoint; int BurnPoint; int BlindPoint; int DoomPoint;
    /// <summary>
    /// Letter grade recomputed by AlchemyStatistic from AlchemyPoint each time Alchemy changes.
    /// </summary>
    string AlchemyProfPoint;

    /// <summary>
    /// Working soul balance and cost of the next level; a purchase takes RequiredSouls and then
    /// raises it by 1000, and a refund reverses both steps.
    /// </summary>
    int CurrentSouls; int RequiredSouls;

    /// <summary>
    /// Each stat has a Curr label showing the saved value and a Next label that CheckAll fills only
    /// while the working value is higher than the saved one.
    /// </summary>
    TextMesh LVCurr; TextMesh LVNext;

    TextMesh Souls;
    TextMesh SoulsRequired;

    TextMesh LifeCurr; TextMesh LifeNext;
    TextMesh StaminaCurr; TextMesh StaminaNext;
    TextMesh ResistenceCurr; TextMesh ResistenceNext;
    TextMesh StrengthCurr; TextMesh StrengthNext;
    TextMesh DexterityCurr; TextMesh DexterityNext;
    TextMesh AlchemyCurr; TextMesh AlchemyNext;

    TextMesh HPCurr; TextMesh HPNext;
    TextMesh SPCurr; TextMesh SPNext;
    TextMesh EnergyCurr; TextMesh EnergyNext;
    TextMesh ItemCurr; TextMesh ItemNext;
    TextMesh ATKCurr; TextMesh ATKNext;
    TextMesh CriticChanceCurr; TextMesh CriticChanceNext;
    TextMesh CriticCurr; TextMesh CriticNext;
    TextMesh DMGAbsorbCurr; TextMesh DMGAbsorbNext;
    TextMesh FireDMGAbsorbCurr; TextMesh FireDMGAbsorbNext;
    TextMesh PoisonCurr; TextMesh PoisonNext;
    TextMesh BurnCurr; TextMesh BurnNext;
    TextMesh BlindCurr; TextMesh BlindNext;
    TextMesh DoomCurr; TextMesh DoomNext;
    TextMesh AlchemyProfCurr; TextMesh AlchemyProfNext;

    /// <summary>
    /// Receives the GameSystem.StatusDescription entry for the selected attribute.
    /// </summary>
    TextMesh StatusDescription;
    public GameObject Title;
    /// <summary>
    /// Label i gets GameSystem.LevelUpLabels[i], so that array must have at least as many entries
    /// as this one.
    /// </summary>
    public GameObject[] LevelUpLabels;
    /// <summary>
    /// Shown after a confirmed level-up; while it or Help is active, Update does not call Controls.
    /// </summary>
    public GameObject LevelUpShow;
    public GameObject Help;
    /// <summary>
    /// Runs each time the page is enabled, so every opening starts again from GameData and drops
    /// any uncommitted spending from an earlier opening.
    /// </summary>
    public virtual void OnEnable()
    {
        Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();


        GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
        BonfireMenu = transform.parent.GetComponent<BonfireMenu>();
        
        // Label lookups go by child name: each row must have Curr and Next children under the
        // exact names used here, or the Find chain does not reach its TextMesh.
        LVCurr = LVSection.transform.Find("LblLV").Find("Curr").GetComponent<TextMesh>();
        LVNext = LVSection.transform.Find("LblLV").Find("Next").GetComponent<TextMesh>();
        Souls = LVSection.transform.Find("LblSoul").Find("Souls").GetComponent<TextMesh>();
        SoulsRequired = LVSection.transform.Find("LblRequiredSouls").Find("Souls").GetComponent<TextMesh>();

        LifeCurr = AttributeSection.transform.Find("LblLife").Find("Curr").GetComponent<TextMesh>();
        LifeNext = AttributeSection.transform.Find("LblLife").Find("Next").GetComponent<TextMesh>();
        StaminaCurr = AttributeSection.transform.Find("LblStamina").Find("Curr").GetComponent<TextMesh>();
        StaminaNext = AttributeSection.transform.Find("LblStamina").Find("Next").GetComponent<TextMesh>();
        ResistenceCurr = AttributeSection.transform.Find("LblResistence").Find("Curr").GetComponent<TextMesh>();
        ResistenceNext = AttributeSection.transform.Find("LblResistence").Find("Next").GetComponent<TextMesh>();
        StrengthCurr = AttributeSection.transform.Find("LblStrength").Find("Curr").GetComponent<TextMesh>();
        StrengthNext = AttributeSection.transform.Find("LblStrength").Find("Next").GetComponent<TextMesh>();
        DexterityCurr = AttributeSection.transform.Find("LblDexterity").Find("Curr").GetComponent<TextMesh>();
        DexterityNext = AttributeSection.transform.Find("LblDexterity").Find("Next").GetComponent<TextMesh>();
        AlchemyCurr = AttributeSection.transform.Find("LblAlchemy").Find("Curr").GetComponent<TextMesh>();
        AlchemyNext = AttributeSection.transform.Find("LblAlchemy").Find("Next").GetComponent<TextMesh>();

        HPCurr = StatusSection.transform.Find("LblHP").Find("Curr").GetComponent<TextMesh>();
        HPNext = StatusSection.transform.Find("LblHP").Find("Next").GetComponent<TextMesh>();
        SPCurr = StatusSection.transform.Find("LblSP").Find("Curr").GetComponent<TextMesh>();
        SPNext = StatusSection.transform.Find("LblSP").Find("Next").GetComponent<TextMesh>();
        EnergyCurr = StatusSection.transform.Find("LblEN").Find("Curr").GetComponent<TextMesh>();
        EnergyNext = StatusSection.transform.Find("LblEN").Find("Next").GetComponent<TextMesh>();
        ItemCurr = StatusSection.transform.Find("LblItemDiscovery").Find("Curr").GetComponent<TextMesh>();
        ItemNext = StatusSection.transform.Find("LblItemDiscovery").Find("Next").GetComponent<TextMesh>();
        ATKCurr = StatusSection.transform.Find("LblAttackPower").Find("Curr").GetComponent<TextMesh>();
        ATKNext = StatusSection.transform.Find("LblAttackPower").Find("Next").GetComponent<TextMesh>();
        CriticChanceCurr = StatusSection.transform.Find("LblCriticalChance").Find("Curr").GetComponent<TextMesh>();
        CriticChanceNext = StatusSection.transform.Find("LblCriticalChance").Find("Next").GetComponent<TextMesh>();
        CriticCurr = StatusSection.transform.Find("LblCriticalBonusDamage").Find("Curr").GetComponent<TextMesh>();
        CriticNext = StatusSection.transform.Find("LblCriticalBonusDamage").Find("Next").GetComponent<TextMesh>();
        DMGAbsorbCurr = StatusSection.transform.Find("LblNeutralDamageAbsorption").Find("Curr").GetComponent<TextMesh>();
        DMGAbsorbNext = StatusSection.transform.Find("LblNeutralDamageAbsorption").Find("Next").GetComponent<TextMesh>();
        FireDMGAbsorbCurr = StatusSection.transform.Find("LblFireDamageAbsorption").Find("Curr").GetComponent<TextMesh>();
        FireDMGAbsorbNext = StatusSection.transform.Find("LblFireDamageAbsorption").Find("Next").GetComponent<TextMesh>();
        PoisonCurr = StatusSection.transform.Find("LblPoisonResistence").Find("Curr").GetComponent<TextMesh>();
        PoisonNext = StatusSection.transform.Find("LblPoisonResistence").Find("Next").GetComponent<TextMesh>();
        BlindCurr = StatusSection.transform.Find("LblBlindResistence").Find("Curr").GetComponent<TextMesh>();
        BlindNext = StatusSection.transform.Find("LblBlindResistence").Find("Next").GetComponent<TextMesh>();
        BurnCurr = StatusSection.transform.Find("LblBurnResistence").Find("Curr").GetComponent<TextMesh>();
        BurnNext = StatusSection.transform.Find("LblBurnResistence").Find("Next").GetComponent<TextMesh>();
        DoomCurr = StatusSection.transform.Find("LblDoomResistence").Find("Curr").GetComponent<TextMesh>();
        DoomNext = StatusSection.transform.Find("LblDoomResistence").Find("Next").GetComponent<TextMesh>();
        AlchemyProfCurr = StatusSection.transform.Find("LblAlchemyProficency").Find("Curr").GetComponent<TextMesh>();
        AlchemyProfNext = StatusSection.transform.Find("LblAlchemyProficency").Find("Next").GetComponent<TextMesh>();

        StatusDescription = transform.Find("DescriptionBG").Find("Desc").GetComponent<TextMesh>();

        

        // Loads the working fields; from here until a confirm they are the only values Controls
        // and the *Statistic methods change.
        CurrentSouls = Global.GameData.CurrSoulCount;
        RequiredSouls = Global.GameData.RequiredSouls;

        LVPoint = Global.GameData.PlayerLV;
        LifePoint = Global.GameData.Life;
        StaminaPoint = Global.GameData.Stamina;
        ResistencePoint = Global.GameData.Resistence;
        StrengthPoint = Global.GameData.Strength;
        DexterityPoint = Global.GameData.Dexterity;
        AlchemyPoint = Global.GameData.Alchemy;
        HPPoint = Global.GameData.PlayerMaxHP;
        SPPoint = Global.GameData.PlayerMaxSP;
        EnergyPoint = Global.GameData.PlayerMaxEnergy;
        ItemPoint = Global.GameData.PlayerItemDiscovery;
        ATKPoint = Global.GameData.PlayerATK;
        CriticChancePoint = Global.GameData.PlayerCriticChance;
        CriticPoint = Global.GameData.PlayerCriticBonus;
        DMGPoint = Global.GameData.PlayerDmgAbsorb;
        FireDMGPoint = Global.GameData.PlayerFireDmgAbsorb;
        PoisonPoint = Global.GameData.PoisonResistence;
        BurnPoint = Global.GameData.BurnResistence;
        BlindPoint = Global.GameData.BlindResistence;
        DoomPoint = Global.GameData.DoomResistence;
        AlchemyProfPoint = Global.GameData.AlchemyProficency;


        // Curr labels show GameData values directly; the working fields equal them at this point
        // anyway.
        LVCurr.text = Global.GameData.PlayerLV.ToString();
        Souls.text = CurrentSouls.ToString();
        SoulsRequired.text = RequiredSouls.ToString();        

        LifeCurr.text = Global.GameData.Life.ToString();
        StaminaCurr.text = Global.GameData.Stamina.ToString();
        ResistenceCurr.text = Global.GameData.Resistence.ToString();
        StrengthCurr.text = Global.GameData.Strength.ToString();
        DexterityCurr.text = Global.GameData.Dexterity.ToString();
        AlchemyCurr.text = Global.GameData.Alchemy.ToString();

        HPCurr.text = Global.GameData.PlayerMaxHP.ToString();
        SPCurr.text = Global.GameData.PlayerMaxSP.ToString();
        EnergyCurr.text = Global.GameData.PlayerMaxEnergy.ToString();
        ItemCurr.text = Global.GameData.PlayerItemDiscovery.ToString();
        ATKCurr.text = Global.GameData.PlayerATK.ToString();
        CriticChanceCurr.text = Global.GameData.PlayerCriticChance.ToString();
        CriticCurr.text = Global.GameData.PlayerCriticBonus.ToString();
        DMGAbsorbCurr.text = Global.GameData.PlayerDmgAbsorb.ToString();
        FireDMGAbsorbCurr.text = Global.GameData.PlayerFireDmgAbsorb.ToString();
        PoisonCurr.text = Global.GameData.PoisonResistence.ToString();
        BurnCurr.text = Global.GameData.BurnResistence.ToString();
        BlindCurr.text = Global.GameData.BlindResistence.ToString();
        DoomCurr.text = Global.GameData.DoomResistence.ToString();
        AlchemyProfCurr.text = Global.GameData.AlchemyProficency;

        // Working and saved values are equal here, so this clears every Next label left over from
        // an earlier visit.
        CheckAll();

        // The selection starts on the first attribute, with its highlight and description.
        IDCount = 1;

        // Lights the highlights and description for selection 1 to match the reset selection.
        ShowStatusLight();
        
		//Title Language
		Title.GetComponent<TextMesh>().text = GameSystem.LevelUp;
        
		// Fills the static labels with the language strings held by GameSystem.
		for (int i = 0; i < LevelUpLabels.Length; i++)
			LevelUpLabels[i].GetComponent<TextMesh>().text = GameSystem.LevelUpLabels[i];

        // Passes the name, left sections and status section to ScreenAdapter with fixed offsets,
        // the status section anchored to the right side and the others to the left.
        ScreenAdapter.LeftAnchor(transform.Find("Name"), 1.8f);
        ScreenAdapter.LeftAnchor(LVSection.transform, 3.7f);
        ScreenAdapter.LeftAnchor(AttributeSection.transform, 3.7f);
        ScreenAdapter.RightAnchor(StatusSection.transform, 4.5f);
    }


    /// <summary>
    /// Turns all highlights off, then turns on index 0 plus the fixed set listed for the current
    /// IDCount, and shows description IDCount - 1 (for example, IDCount 4 lights 0, 1, 4, 6 and 7
    /// and shows description 3).
    /// </summary>
    public virtual void ShowStatusLight()
    {
        // Clearing first matters: without it, the highlights of the previous selection would stay
        // lit next to the new ones.
        for (int i = 0; i < StatusLight.Length; i++)
            StatusLight[i].SetActive(false);

        StatusLight[0].SetActive(true);
        // An IDCount outside 1 to 6 matches no case, so only index 0 stays lit and the description
        // keeps its previous text.
        switch (IDCount)
        {
            case 1:
                StatusLight[7].SetActive(true);
                StatusDescription.text = GameSystem.StatusDescription[0];
                break;
            case 2:
                StatusLight[2].SetActive(true);
                StatusDescription.text = GameSystem.StatusDescription[1];
                break;
            case 3:
                StatusLight[7].SetActive(true);
                StatusLight[9].SetActive(true);
                StatusLight[10].SetActive(true);
                StatusLight[11].SetActive(true);
                StatusDescription.text = GameSystem.StatusDescription[2];
                break;
            case 4:
                StatusLight[7].SetActive(true);
                StatusLight[4].SetActive(true);
                StatusLight[6].SetActive(true);
                StatusLight[1].SetActive(true);
                StatusDescription.text = GameSystem.StatusDescription[3];
                break;
            case 5:
                StatusLight[5].SetActive(true);
                StatusLight[4].SetActive(true);
                StatusLight[1].SetActive(true);
                StatusLight[8].SetActive(true);
                StatusDescription.text = GameSystem.StatusDescription[4];
                break;
            case 6:
                StatusLight[3].SetActive(true);
                StatusLight[8].SetActive(true);
                StatusLight[12].SetActive(true);
                StatusLight[13].SetActive(true);
                StatusLight[1].SetActive(true);
                StatusDescription.text = GameSystem.StatusDescription[5];
                break;
        }
    }

    /// <summary>
    /// Per-frame input handler, in this order: derive the move directions, move the selection, buy
    /// on Right, recolour the cost, refund on Left, then check confirm, back and help. Buying and
    /// refunding each update the soul labels and call CheckAll.
    /// </summary>
    public virtual void Controls()
    {
        // Keyboard keys count only when no joystick is connected; the Vertical axis, the D-pad
        // axis and the D-pad buttons are checked in both cases, with 0.5 as the tilt threshold.
        if (Input.GetKey(Global.GameControl.Up) && !InputX.JoystickConnected 
            || (Input.GetAxis("Vertical") > 0.5f||Input.GetAxis(Global.GameControl.JoystickDPadY) > 0.5f|| Input.GetButton(Global.GameControl.JoystickDPadUp)))
            MoveV = 1;
        if (Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected 
            || (Input.GetAxis("Vertical") < -0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) < -0.5f|| Input.GetButton(Global.GameControl.JoystickDPadDown)))
            MoveV = -1;
        // Without a joystick this clears MoveV whenever neither configured key is held, which also
        // overrides any value the axis checks just set, so only the Up and Down keys move the
        // selection.
        if (!Input.GetKey(Global.GameControl.Up) && !Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected  )
            MoveV = 0;
        // With a joystick, MoveV returns to 0 only when the raw axis, the D-pad axis and both
        // D-pad buttons are all at rest.
        if (InputX.JoystickConnected && Input.GetAxisRaw("Vertical") == 0 && Input.GetAxis(Global.GameControl.JoystickDPadY) == 0
            && !Input.GetButton(Global.GameControl.JoystickDPadUp) && !Input.GetButton(Global.GameControl.JoystickDPadDown))
            MoveV = 0;
        // Horizontal uses exact values of 1 and -1 from GetAxis instead of a threshold, so an
        // analog stick has to reach full deflection before it counts.
        if (Input.GetKey(Global.GameControl.Right) && !InputX.JoystickConnected  
            || (Input.GetAxis("Horizontal") == 1 || Input.GetAxis(Global.GameControl.JoystickDPadX) == 1|| Input.GetButton(Global.GameControl.JoystickDPadRight)))
            MoveH = 1;

        if (Input.GetKey(Global.GameControl.Left) && !InputX.JoystickConnected            
            || (Input.GetAxis("Horizontal") == -1 || Input.GetAxis(Global.GameControl.JoystickDPadX) == -1|| Input.GetButton(Global.GameControl.JoystickDPadLeft)))
            MoveH = -1;
        if (!Input.GetKey(Global.GameControl.Right) && !Input.GetKey(Global.GameControl.Left) && !InputX.JoystickConnected)
            MoveH = 0;
        if (InputX.JoystickConnected && Input.GetAxisRaw("Horizontal") == 0 && Input.GetAxis(Global.GameControl.JoystickDPadX) == 0
            && !Input.GetButton(Global.GameControl.JoystickDPadRight) && !Input.GetButton(Global.GameControl.JoystickDPadLeft))
            MoveH = 0;
        
        // Moving down steps on the first frame, then waits until Count passes 0.18 s before the
        // next step; for example, holding down from selection 5 goes to 6, then wraps to 1 about
        // 0.18 s later.
        if (MoveV < 0)
        {

            if (!Pressed)
            {
                // Down raises IDCount and wraps from 6 to 1; the Up branch below does the reverse
                // and wraps from 1 to 6.
                if (IDCount < 6)
                    IDCount += 1;
                else
                    IDCount = 1;

                ShowStatusLight();
                MenuSoundEffect.SendMessage("PlayAudio", 2);

                Pressed = true;
            }
            // Count keeps growing while the direction is held; once it reaches 0.18 the gate
            // reopens and the next frame takes another step.
            Count += Time.deltaTime;

            if (Count >= 0.18f)
            {
                Pressed = false;
                Count = 0;
            }
        }

        if (MoveV > 0)
        {
            if (!Pressed)
            {
                if (IDCount > 1)
                    IDCount -= 1;
                else
                    IDCount = 6;

                ShowStatusLight();
                MenuSoundEffect.SendMessage("PlayAudio", 2);

                Pressed = true;
            }
            Count += Time.deltaTime;

            if (Count >= 0.18f)
            {
                Pressed = false;
                Count = 0;
            }
        }

        // Releasing the stick or key reopens the gate at once, so quick separate presses each move
        // one step without waiting 0.18 s.
        if (MoveV == 0)
        {
            Pressed = false;
            Count = 0;
        }

        // Same repeat gate as the vertical one, but instead of acting right away it sets Right or
        // Left for the buy and refund blocks further down.
        if(MoveH > 0)
        {
            if (!Pressed2)
            {
                Right = true;
                Pressed2 = true;
            }

            Count2 += Time.deltaTime;
            if (Count2 >= 0.18f)
            {
                Pressed2 = false;
                Count2 = 0;
            }
        }
        if (MoveH < 0)
        {
            if (!Pressed2)
            {
                Left = true;
                Pressed2 = true;
            }

            Count2 += Time.deltaTime;
            if (Count2 >= 0.18f)
            {
                Pressed2 = false;
                Count2 = 0;
            }
        }
        // Releasing also cancels any Right or Left request not yet handled.
        if (MoveH == 0)
        {
            Pressed2 = false;
            Right = false;
            Left = false;
            Count2 = 0;
        }

        // Buys one level for the selected attribute; Right is cleared at the end of this block
        // whether or not the purchase went through.
        if (Right)
        {
            // A purchase needs CurrentSouls >= RequiredSouls; for example, with 5000 souls and a
            // cost of 2000, one purchase leaves 3000 souls and a cost of 3000, and a second fails
            // because 3000 < 3000 is false only once the balance is at least the cost, so it
            // succeeds here and leaves 0 and 4000.
            if (CurrentSouls >= RequiredSouls)
            {
                switch (IDCount)
                {
                    case 1: 
                        // Each attribute is capped at 99; at the cap, sound 0 plays and nothing
                        // changes. The other five cases follow the same steps.
                        if (LifePoint < 99)
                        {
                            LifePoint++;
                            LVPoint++;
                            // The attribute and LVPoint are raised before LifeStatistic runs,
                            // because the tiers and the level bonus in the *Statistic methods are
                            // based on the new values.
                            CurrentSouls -= RequiredSouls;
                            RequiredSouls += 1000;

                            MenuSoundEffect.SendMessage("PlayAudio", 2);

                            LifeStatistic(1);
                        }
                        else
                            MenuSoundEffect.SendMessage("PlayAudio", 0);
                        break;
                    case 2:
                        if (StaminaPoint < 99)
                        {
                            StaminaPoint++;
                            LVPoint++;
                            CurrentSouls -= RequiredSouls;
                            RequiredSouls += 1000;

                            MenuSoundEffect.SendMessage("PlayAudio", 2);

                            StaminaStatistic(1);
                        }
                        else
                            MenuSoundEffect.SendMessage("PlayAudio", 0);
                        break;
                    case 3:
                        if (ResistencePoint < 99)
                        {
                            ResistencePoint++;
                            LVPoint++;
                            CurrentSouls -= RequiredSouls;
                            RequiredSouls += 1000;

                            MenuSoundEffect.SendMessage("PlayAudio", 2);

                            ResistenceStatistic(1);
                        }
                        else
                            MenuSoundEffect.SendMessage("PlayAudio", 0);
                        break;

                    case 4:
                        if (StrengthPoint < 99)
                        {
                            StrengthPoint++;
                            LVPoint++;
                            CurrentSouls -= RequiredSouls;
                            RequiredSouls += 1000;

                            MenuSoundEffect.SendMessage("PlayAudio", 2);

                            StrengthStatistic(1);
                        }
                        else
                            MenuSoundEffect.SendMessage("PlayAudio", 0);
                        break;
                    case 5:
                        if (DexterityPoint < 99)
                        {
                            DexterityPoint++;
                            LVPoint++;
                            CurrentSouls -= RequiredSouls;
                            RequiredSouls += 1000;

                            MenuSoundEffect.SendMessage("PlayAudio", 2);

                            DexterityStatistic(1);
                        }
                        else
                            MenuSoundEffect.SendMessage("PlayAudio", 0);
                        break;
                    case 6:
                        if (AlchemyPoint < 99)
                        {
                            AlchemyPoint++;
                            LVPoint++;
                            CurrentSouls -= RequiredSouls;
                            RequiredSouls += 1000;

                            MenuSoundEffect.SendMessage("PlayAudio", 2);

                            AlchemyStatistic(1);
                        }
                        else
                            MenuSoundEffect.SendMessage("PlayAudio", 0);
                        break;
                }
                // Refreshed after every successful or capped purchase attempt, since CurrentSouls
                // and RequiredSouls may have changed.
                Souls.text = CurrentSouls.ToString();
                SoulsRequired.text = RequiredSouls.ToString();
                CheckAll();
            }
            else
                MenuSoundEffect.SendMessage("PlayAudio", 0);
            // Consumed here so that one repeat step buys at most one level.
            Right = false;
        }

        // Turns the cost red whenever the balance cannot pay for the next level, and white
        // otherwise; this runs every frame, not only after a purchase.
        if (CurrentSouls < RequiredSouls)
            SoulsRequired.color = new Color32(255, 0, 0, 255);
        else
            SoulsRequired.color = new Color32(255, 255, 255, 255);

        // Refunds one pending level on the selected attribute; only points bought during this
        // visit can be taken back.
        if (Left)
        {
            switch (IDCount)
            {
                case 1:
                    // The floor is the saved value in GameData, so confirmed points can never be
                    // refunded; at the floor nothing changes and no sound plays.
                    if (LifePoint > Global.GameData.Life)
                    {
                        LifePoint--;
                        LVPoint--;
                        LifeStatistic(-1);

                        // The cost is lowered before the refund is added, so the player gets back
                        // exactly what the last purchase took: from 3000 souls and a cost of 3000,
                        // this gives a cost of 2000 and 5000 souls.
                        RequiredSouls -= 1000;
                        CurrentSouls += RequiredSouls;

                        MenuSoundEffect.SendMessage("PlayAudio", 2);
                    }
                    break;
                case 2:
                    if (StaminaPoint > Global.GameData.Stamina)
                    {
                        StaminaPoint--;
                        LVPoint--;
                        StaminaStatistic(-1);
                        RequiredSouls -= 1000;
                        CurrentSouls += RequiredSouls;

                        MenuSoundEffect.SendMessage("PlayAudio", 2);
                    }
                    break;
                case 3:
                    if (ResistencePoint > Global.GameData.Resistence)
                    {
                        ResistencePoint--;
                        LVPoint--;
                        ResistenceStatistic(-1);

                        RequiredSouls -= 1000;
                        CurrentSouls += RequiredSouls;

                        MenuSoundEffect.SendMessage("PlayAudio", 2);
                    }
                    break;
                case 4:
                    if (StrengthPoint > Global.GameData.Strength)
                    {
                        StrengthPoint--;
                        LVPoint--;
                        StrengthStatistic(-1);

                        RequiredSouls -= 1000;
                        CurrentSouls += RequiredSouls;

                        MenuSoundEffect.SendMessage("PlayAudio", 2);
                    }
                    break;
                case 5:
                    if (DexterityPoint > Global.GameData.Dexterity)
                    {
                        DexterityPoint--;
                        LVPoint--;
                        DexterityStatistic(-1);

                        RequiredSouls -= 1000;
                        CurrentSouls += RequiredSouls;

                        MenuSoundEffect.SendMessage("PlayAudio", 2);
                    }
                    break;
                case 6:
                    if (AlchemyPoint > Global.GameData.Alchemy)
                    {
                        AlchemyPoint--;
                        LVPoint--;
                        AlchemyStatistic(-1);

                        RequiredSouls -= 1000;
                        CurrentSouls += RequiredSouls;

                        MenuSoundEffect.SendMessage("PlayAudio", 2);
                    }
                    break;
            }
            
            // Updates the Next column after the refund, hiding values that have dropped back to
            // their saved amounts.
            CheckAll();

            Souls.text = CurrentSouls.ToString();
            SoulsRequired.text = RequiredSouls.ToString();
            Left = false;
        }
        
        // Confirm saves pending levels; as with the other keyboard checks, the Confirm key is
        // ignored while a joystick is connected, and button A is read in both cases.
        if (Input.GetKeyDown(Global.GameControl.Confirm) && !InputX.JoystickConnected
            || Input.GetButtonDown(Global.GameControl.JoystickButtonA))
        {


            // Nothing is saved unless at least one level was bought during this visit, which is
            // exactly when LVPoint is above the saved level.
            if (LVPoint > Global.GameData.PlayerLV)
            {
                MenuSoundEffect.SendMessage("PlayAudio", 1);
                                
                Global.GameData.PlayerLV = LVPoint;
                Global.GameData.Life = LifePoint;
                Global.GameData.Stamina = StaminaPoint;
                Global.GameData.Resistence = ResistencePoint;
                Global.GameData.Strength = StrengthPoint;
                Global.GameData.Dexterity = DexterityPoint;
                Global.GameData.Alchemy = AlchemyPoint;
                // Derived stats are saved as their working values, including any level-based HP
                // bonuses the *Statistic methods added.
                Global.GameData.PlayerMaxHP = HPPoint;
                Global.GameData.PlayerMaxSP = SPPoint;
                Global.GameData.PlayerMaxEnergy = EnergyPoint;
                Global.GameData.PlayerItemDiscovery = ItemPoint;
                Global.GameData.PlayerATK = ATKPoint;
                // The saved floats are rounded to one decimal so that error from repeated 0.1f
                // steps is not stored; for example, 12.299999 becomes 12.3. The working floats
                // keep their unrounded values.
                Global.GameData.PlayerCriticChance = (float)Math.Round(CriticChancePoint, 1);
                Global.GameData.PlayerCriticBonus = (float)Math.Round(CriticPoint,1);
                Global.GameData.PlayerDmgAbsorb = (float)Math.Round(DMGPoint, 1);
                Global.GameData.PlayerFireDmgAbsorb = (float)Math.Round(FireDMGPoint, 1);
                Global.GameData.PoisonResistence = PoisonPoint;
                Global.GameData.BurnResistence = BurnPoint;
                Global.GameData.BlindResistence = BlindPoint;
                Global.GameData.DoomResistence = DoomPoint;
                Global.GameData.AlchemyProficency = AlchemyProfPoint;
                // After a level-up, current HP, SP and energy are filled to the new maximums.
                Global.GameData.PlayerCurrHP = Global.GameData.PlayerMaxHP;
                Global.GameData.PlayerCurrSP = Global.GameData.PlayerMaxSP;
                Global.GameData.PlayerCurrEnergy = Global.GameData.PlayerMaxEnergy;

                // Reloads the working attributes from GameData, which makes the saved values the
                // new refund floor for the rest of this visit.
                LVPoint = Global.GameData.PlayerLV;
                LifePoint = Global.GameData.Life;
                StaminaPoint = Global.GameData.Stamina;
                ResistencePoint = Global.GameData.Resistence;
                StrengthPoint = Global.GameData.Strength;
                DexterityPoint = Global.GameData.Dexterity;
                AlchemyPoint = Global.GameData.Alchemy;

                // The spent balance and the raised cost are only written to GameData here, so
                // leaving without confirming keeps the old soul count.
                Global.GameData.CurrSoulCount = CurrentSouls;
                Global.GameData.RequiredSouls = RequiredSouls;

                


                // The Curr column now shows the new saved values.
                LVCurr.text = Global.GameData.PlayerLV.ToString();
                Souls.text = CurrentSouls.ToString();
                SoulsRequired.text = RequiredSouls.ToString();
                                
                LifeCurr.text = Global.GameData.Life.ToString();
                StaminaCurr.text = Global.GameData.Stamina.ToString();
                ResistenceCurr.text = Global.GameData.Resistence.ToString();
                StrengthCurr.text = Global.GameData.Strength.ToString();
                DexterityCurr.text = Global.GameData.Dexterity.ToString();
                AlchemyCurr.text = Global.GameData.Alchemy.ToString();

                HPCurr.text = Global.GameData.PlayerMaxHP.ToString();
                SPCurr.text = Global.GameData.PlayerMaxSP.ToString();
                EnergyCurr.text = Global.GameData.PlayerMaxEnergy.ToString();
                ItemCurr.text = Global.GameData.PlayerItemDiscovery.ToString();
                ATKCurr.text = Global.GameData.PlayerATK.ToString();
                CriticChanceCurr.text = Global.GameData.PlayerCriticChance.ToString();
                CriticCurr.text = Global.GameData.PlayerCriticBonus.ToString();
                DMGAbsorbCurr.text = Global.GameData.PlayerDmgAbsorb.ToString();
                FireDMGAbsorbCurr.text = Global.GameData.PlayerFireDmgAbsorb.ToString();
                PoisonCurr.text = Global.GameData.PoisonResistence.ToString();
                BurnCurr.text = Global.GameData.BurnResistence.ToString();
                BlindCurr.text = Global.GameData.BlindResistence.ToString();
                DoomCurr.text = Global.GameData.DoomResistence.ToString();
                AlchemyProfCurr.text = Global.GameData.AlchemyProficency;

                // Working and saved values match again, so every Next label is cleared, except
                // possibly a float whose unrounded working value rounds higher than its saved one.
                CheckAll();

                // update (weapon) equip's bonus
                for (int i=0; i < EquipButtons.Length; i++)
                {
                    // An EquipID of 0 skips the re-equip step entirely.
                    if (Global.GameData.EquipID != 0)
                    {
                        // A button must match both the saved EquipID and the saved WeaponNumberID;
                        // calling Equip() on it re-applies that weapon with the new stats.
                        if (EquipButtons[i].GetComponent<EquipWeaponButton>().EquipID == Global.GameData.EquipID &&
                            EquipButtons[i].GetComponent<EquipWeaponButton>().WeaponNumberID == Global.GameData.WeaponNumberID)
                        {
                            EquipButtons[i].GetComponent<EquipWeaponButton>().Equip();
                        }
                    }
                }
                // Opening this overlay stops Controls in Update until something else closes it.
                LevelUpShow.SetActive(true);
            }
        }
        
        // Back closes the page without saving; pending purchases are lost and OnEnable reloads
        // from GameData the next time the page opens.
        if (Input.GetKeyDown(Global.GameControl.Back) && !InputX.JoystickConnected
            || Input.GetButtonDown(Global.GameControl.JoystickButtonB))
        {
            MenuSoundEffect.SendMessage("PlayAudio", 6);

            Close();
        }

        // Opens the help overlay, which also stops Controls until it is closed.
        if(Input.GetKeyDown(Global.GameControl.Help)&& !InputX.JoystickConnected
            || Input.GetButtonDown(Global.GameControl.JoystickButtonX))
        {

            Help.SetActive(true);
            MenuSoundEffect.SendMessage("PlayAudio", 5);
        }
    }

    /// <summary>
    /// Rebuilds every Next label: each shows the working value only when it is above the saved
    /// GameData value and is empty otherwise, so lower or equal values never appear. The four
    /// absorption and critical floats are compared after rounding both sides to one decimal and
    /// shown with the "F1" format, so float error from adding and then removing 0.1f steps does not
    /// leave a stray preview. The proficiency grade is shown whenever AlchemyPoint is above its
    /// saved value, because the grade letters cannot be compared as numbers.
    /// </summary>
    public virtual void CheckAll()
    {


        // LV and Souls
        if (LVPoint > Global.GameData.PlayerLV)
            LVNext.text = LVPoint.ToString();
        else
            LVNext.text = string.Empty;

        // Life Attribute
        if (LifePoint > Global.GameData.Life)
            LifeNext.text = LifePoint.ToString();
        else
            LifeNext.text = string.Empty;

        // Stamina Attribute
        if (StaminaPoint > Global.GameData.Stamina)
            StaminaNext.text = StaminaPoint.ToString();
        else
            StaminaNext.text = string.Empty;

        // Resistence Attribute
        if (ResistencePoint > Global.GameData.Resistence)
            ResistenceNext.text = ResistencePoint.ToString();
        else
            ResistenceNext.text = string.Empty;

        // Strength Attribute
        if (StrengthPoint > Global.GameData.Strength)
            StrengthNext.text = StrengthPoint.ToString();
        else
            StrengthNext.text = string.Empty;

        // Dexterity Attribute
        if (DexterityPoint > Global.GameData.Dexterity)
            DexterityNext.text = DexterityPoint.ToString();
        else
            DexterityNext.text = string.Empty;

        // Alchemy Attribute
        if (AlchemyPoint > Global.GameData.Alchemy)
            AlchemyNext.text = AlchemyPoint.ToString();
        else
            AlchemyNext.text = string.Empty;


        // HP Attribute
        if (HPPoint > Global.GameData.PlayerMaxHP)
            HPNext.text = HPPoint.ToString();
        else
            HPNext.text = string.Empty;

        // SP Attribute
        if (SPPoint > Global.GameData.PlayerMaxSP)
            SPNext.text = SPPoint.ToString();
        else
            SPNext.text = string.Empty;

        // Energy Attribute
        if (EnergyPoint > Global.GameData.PlayerMaxEnergy)
            EnergyNext.text = EnergyPoint.ToString();
        else
            EnergyNext.text = string.Empty;

        // Item Attribute
        if (ItemPoint > Global.GameData.PlayerItemDiscovery)
            ItemNext.text = ItemPoint.ToString();
        else
            ItemNext.text = string.Empty;

        // ATK Attribute
        if (ATKPoint > Global.GameData.PlayerATK)
            ATKNext.text = ATKPoint.ToString();
        else
            ATKNext.text = string.Empty;

        // Critic Chance Attribute
        if (Math.Round(CriticChancePoint, 1) > Math.Round(Global.GameData.PlayerCriticChance,1))
            CriticChanceNext.text = CriticChancePoint.ToString("F1");
        else
            CriticChanceNext.text = string.Empty;

        // Critic Bonus Attribute
        if (Math.Round(CriticPoint, 1) > Math.Round(Global.GameData.PlayerCriticBonus, 1))
            CriticNext.text = CriticPoint.ToString("F1");
        else
            CriticNext.text = string.Empty;

        // DMG Attribute
        if (Math.Round(DMGPoint,1) > Math.Round(Global.GameData.PlayerDmgAbsorb, 1))
            DMGAbsorbNext.text = DMGPoint.ToString("F1");
        else
            DMGAbsorbNext.text = string.Empty;

        // Fire DMG Attribute
        if (Math.Round(FireDMGPoint, 1) > Math.Round(Global.GameData.PlayerFireDmgAbsorb, 1))
            FireDMGAbsorbNext.text = FireDMGPoint.ToString("F1");
        else
            FireDMGAbsorbNext.text = string.Empty;

        // Poison Attribute
        if (PoisonPoint > Global.GameData.PoisonResistence)
            PoisonNext.text = PoisonPoint.ToString();
        else
            PoisonNext.text = string.Empty;

        // Burn Attribute
        if (BurnPoint > Global.GameData.BurnResistence)
            BurnNext.text = BurnPoint.ToString();
        else
            BurnNext.text = string.Empty;

        // Blind Attribute
        if (BlindPoint > Global.GameData.BlindResistence)
            BlindNext.text = BlindPoint.ToString();
        else
            BlindNext.text = string.Empty;

        // Doom Attribute
        if (DoomPoint > Global.GameData.DoomResistence)
            DoomNext.text = DoomPoint.ToString();
        else
            DoomNext.text = string.Empty;

        // Alchemy proficency Attribute
        if (AlchemyPoint > Global.GameData.Alchemy)
            AlchemyProfNext.text = AlchemyProfPoint.ToString();
        else
            AlchemyProfNext.text = string.Empty;
    }

    /// <summary>
    /// Index is +1 after a purchase and -1 after a refund, and it multiplies every change. The
    /// attribute and LVPoint have already been changed by the caller, so the purchase branch reads
    /// the new values and the refund branch reads values one lower, which is why its boundaries are
    /// shifted by one.
    /// </summary>
    public virtual void LifeStatistic(int Index)
    {
        if (Index == 1)
        {
            
            // Tiers use the new Life value: 1 to 20 gives +20 HP and +0.2 absorption, 21 to 50
            // gives +10 and +0.1, and 51 or more gives +5 HP only.
            if(LifePoint <= 20)
            {
                HPPoint += 20 * Index;
                DMGPoint += 0.2f * Index;
            }

            if(LifePoint > 20 &&LifePoint <= 50)
            {
                HPPoint += 10 * Index;
                DMGPoint += 0.1f * Index;
            }
            
            if(LifePoint >= 51)
                HPPoint += 5 * Index;

            // Each level up to 40 also adds 10 HP; this applies in every *Statistic method,
            // whatever the attribute.
            if (LVPoint <= 40)
                HPPoint += 10 * Index;

        }
        else
        {
            // The refund tests the value after the decrement, so it takes back the same tier that
            // was added: refunding Life from 21 leaves 20, which falls in the 20-to-49 tier and
            // removes 10 HP and 0.1, the same amounts buying point 21 added.
            if(LifePoint >= 50)
                HPPoint += 5 * Index;

            if(LifePoint >= 20 && LifePoint < 50)
            {
                HPPoint += 10 * Index;
                DMGPoint += 0.1f * Index;
            }

            if(LifePoint < 20)
            {
                HPPoint += 20 * Index;
                DMGPoint += 0.2f * Index;
            }

            // LVPoint below 40 after the decrement means the refunded level was 40 or lower, the
            // same levels that got the bonus.
            if (LVPoint < 40)
                HPPoint += 10 * Index;
        }
    
    }

    /// <summary>
    /// Same +1/-1 pattern as LifeStatistic: up to 20 Stamina gives +2 energy and +4 HP, 21 to 40
    /// gives +1 and +2, and from 41 on each point gives +1 HP, with +1 energy only when the new
    /// value is a multiple of 3.
    /// </summary>
    public virtual void StaminaStatistic(int Index)
    {
        if (Index == 1)
        {
            if (StaminaPoint <= 20)
            {
                EnergyPoint += 2 * Index;
                HPPoint += 4 * Index;
            }

            if (StaminaPoint > 20 && StaminaPoint <= 40)
            {
                EnergyPoint += 1 * Index;
                HPPoint += 2 * Index;
            }

            if (StaminaPoint >= 41)
            {
                // For example, buying points 41, 42 and 43 adds energy only at 42.
                if (StaminaPoint % 3 == 0)
                    EnergyPoint += 1 * Index;
                HPPoint += 1 * Index;
            }

            if (LVPoint <= 40)
                HPPoint += 10 * Index;
        }
        else
        {
            if (StaminaPoint >= 40)
            {
                // After the decrement, StaminaPoint + 1 is the value being refunded, so energy is
                // removed only for the points that added it.
                if ((StaminaPoint + 1) % 3 == 0)
                    EnergyPoint += 1 * Index;
                HPPoint += 1 * Index;
            }

            if (StaminaPoint >= 20 && StaminaPoint < 40)
            {
                EnergyPoint += 1 * Index;
                HPPoint += 2 * Index;
            }

            if (StaminaPoint < 20)
            {
                EnergyPoint += 2 * Index;
                HPPoint += 4 * Index;
            }

            if (LVPoint < 40)
                HPPoint += 10 * Index;
        }
    }

    /// <summary>
    /// Resistence tiers on the new value: up to 20 gives +0.3 absorption, +15 each to three
    /// resistances and +4 HP; 21 to 50 gives +0.2, +7 and +2; 51 or more gives +0.1, +3 and +1.
    /// Doom resistance is not changed here.
    /// </summary>
    public virtual void ResistenceStatistic(int Index)
    {
        if (Index == 1)
        {
            if (ResistencePoint <= 20)
            {
                DMGPoint += 0.3f * Index;
                PoisonPoint += 15 * Index;
                BurnPoint += 15 * Index;
                BlindPoint += 15 * Index;
                HPPoint += 4 * Index;
            }

            if (ResistencePoint > 20 && ResistencePoint <= 50)
            {
                DMGPoint += 0.2f * Index;
                PoisonPoint += 7 * Index;
                BurnPoint += 7 * Index;
                BlindPoint += 7 * Index;
                HPPoint += 2 * Index;
            }

            if (ResistencePoint >= 51)
            {
                DMGPoint += 0.1f * Index;
                PoisonPoint += 3 * Index;
                BurnPoint += 3 * Index;
                BlindPoint += 3 * Index;
                HPPoint += 1 * Index;
            }

            if (LVPoint <= 40)
                HPPoint += 10 * Index;
        }
        else
        {
            // The refund tiers test the decremented value (50 or more, 20 to 49, under 20), so
            // each refund takes back the tier its purchase used.
            if (ResistencePoint >= 50)
            {
                DMGPoint += 0.1f * Index;
                PoisonPoint += 3 * Index;
                BurnPoint += 3 * Index;
                BlindPoint += 3 * Index;
                HPPoint += 1 * Index;
            }

            if (ResistencePoint >= 20 && ResistencePoint < 50)
            {
                DMGPoint += 0.2f * Index;
                PoisonPoint += 7 * Index;
                BurnPoint += 7 * Index;
                BlindPoint += 7 * Index;
                HPPoint += 2 * Index;
            }

            if (ResistencePoint < 20)
            {
                DMGPoint += 0.3f * Index;
                PoisonPoint += 15 * Index;
                BurnPoint += 15 * Index;
                BlindPoint += 15 * Index;
                HPPoint += 4 * Index;
            }

            if (LVPoint < 40)
                HPPoint += 10 * Index;
        }
    }

    /// <summary>
    /// Strength tiers on the new value: points 1 to 10 and 11 to 20 give the same amounts (+3
    /// attack, +0.5 critical bonus, +0.1 absorption, +1 HP, +1 SP), 21 to 50 gives +2, +0.2 and +1
    /// HP, and 51 or more gives +1, +0.1 and +1 HP.
    /// </summary>
    public virtual void StrengthStatistic(int Index)
    {
        if (Index == 1)
        {
            if (StrengthPoint <= 10)
            {
                ATKPoint += 3 * Index;
                CriticPoint += 0.5f * Index;
                DMGPoint += 0.1f * Index;
                HPPoint += 1 * Index;
                SPPoint += 1 * Index;
            }

            if (StrengthPoint > 10 && StrengthPoint <= 20)
            {
                ATKPoint += 3 * Index;
                CriticPoint += 0.5f * Index;
                DMGPoint += 0.1f * Index;
                HPPoint += 1 * Index;
                SPPoint += 1 * Index;
            }

            if (StrengthPoint > 20 && StrengthPoint <= 50)
            {
                ATKPoint += 2 * Index;
                CriticPoint += 0.2f * Index;
                HPPoint += 1 * Index;
            }

            if (StrengthPoint >= 51)
            {
                ATKPoint += 1 * Index;
                CriticPoint += 0.1f * Index;
                HPPoint += 1 * Index;
            }

            if (LVPoint <= 40)
                HPPoint += 10 * Index;
        }
        else
        {
            // The refund branch checks the decremented value with boundaries one lower (50, 20,
            // 10), matching the purchase tiers step for step.
            if (StrengthPoint >= 50)
            {
                ATKPoint += 1 * Index;
                CriticPoint += 0.1f * Index;
                HPPoint += 1 * Index;
            }

            if (StrengthPoint >= 20 && StrengthPoint < 50)
            {
                ATKPoint += 2 * Index;
                CriticPoint += 0.2f * Index;
                HPPoint += 1 * Index;
            }

            if (StrengthPoint < 20 && StrengthPoint >= 10)
            {
                ATKPoint += 3 * Index;
                CriticPoint += 0.5f * Index;
                DMGPoint += 0.1f * Index;
                HPPoint += 1 * Index;
                SPPoint += 1 * Index;
            }

            if (StrengthPoint < 10)
            {
                ATKPoint += 3 * Index;
                CriticPoint += 0.5f * Index;
                DMGPoint += 0.1f * Index;
                HPPoint += 1 * Index;
                SPPoint += 1 * Index;
            }

            if (LVPoint < 40)
                HPPoint += 10 * Index;
        }
    }

    /// <summary>
    /// Dexterity tiers on the new value: up to 20 gives +1 SP, +2 attack, +0.4 critical chance, +1
    /// HP and +0.1 fire absorption; above 20, each point gives +1 attack, +0.1 critical chance and
    /// +1 HP. The 21-to-50 and 51-and-over tiers give the same amounts.
    /// </summary>
    public virtual void DexterityStatistic(int Index)
    {
        if (Index == 1)
        {
            if (DexterityPoint <= 10)
            {
                SPPoint += 1 * Index;
                ATKPoint += 2 * Index;
                CriticChancePoint += 0.4f * Index;
                HPPoint += 1 * Index;
                FireDMGPoint += 0.1f * Index;
            }

            if (DexterityPoint > 10 && DexterityPoint <= 20)
            {
                SPPoint += 1 * Index;
                ATKPoint += 2 * Index;
                CriticChancePoint += 0.4f * Index;
                HPPoint += 1 * Index;
                FireDMGPoint += 0.1f * Index;
            }

            if (DexterityPoint > 20 && DexterityPoint <= 50)
            {
                ATKPoint += 1 * Index;
                CriticChancePoint += 0.1f * Index;
                HPPoint += 1 * Index;
            }

            if (DexterityPoint >= 51)
            {
                CriticChancePoint += 0.1f * Index;
                ATKPoint += 1 * Index;
                HPPoint += 1 * Index;
            }

            if (LVPoint <= 40)
                HPPoint += 10 * Index;
        }
        else
        {
            // The refund uses boundaries shifted down by one, in the same way as the other
            // attributes.
            if (DexterityPoint >= 50)
            {
                CriticChancePoint += 0.1f * Index;
                ATKPoint += 1 * Index;
                HPPoint += 1 * Index;
            }

            if (DexterityPoint >= 20 && DexterityPoint < 50)
            {
                ATKPoint += 1 * Index;
                CriticChancePoint += 0.1f * Index;
                HPPoint += 1 * Index;
            }
            if (DexterityPoint < 20 && DexterityPoint >= 10)
            {
                SPPoint += 1 * Index;
                ATKPoint += 2 * Index;
                CriticChancePoint += 0.4f * Index;
                HPPoint += 1 * Index;
                FireDMGPoint += 0.1f * Index;
            }

            if (DexterityPoint < 10)
            {
                SPPoint += 1 * Index;
                ATKPoint += 2 * Index;
                CriticChancePoint += 0.4f * Index;
                HPPoint += 1 * Index;
                FireDMGPoint += 0.1f * Index;
            }

            if (LVPoint < 40)
                HPPoint += 10 * Index;
        }
    }

    /// <summary>
    /// Alchemy tiers on the new value: up to 20 gives +15 doom resistance, +0.5 fire absorption, +1
    /// HP, +1 SP and +1 item discovery; 21 to 50 gives +7, +0.3, +1 HP and +0.5; 51 or more gives
    /// +3, +0.1, +1 HP and +0.5. After the stat changes, the proficiency grade is recomputed.
    /// </summary>
    public virtual void AlchemyStatistic(int Index)
    {
        if (Index == 1)
        {
            if (AlchemyPoint <= 20)
            {
                DoomPoint += 15 * Index;
                FireDMGPoint += 0.5f * Index;
                HPPoint += 1 * Index;
                SPPoint += 1 * Index;
                ItemPoint += 1 * Index;
            }

            if (AlchemyPoint > 20 && AlchemyPoint <= 50)
            {
                DoomPoint += 7 * Index;
                FireDMGPoint += 0.3f * Index;
                HPPoint += 1 * Index;
                ItemPoint += 0.5f * Index;
            }

            if (AlchemyPoint >= 51)
            {
                DoomPoint += 3 * Index;
                FireDMGPoint += 0.1f * Index;
                HPPoint += 1 * Index;
                ItemPoint += 0.5f * Index;
            }

            if (LVPoint <= 40)
                HPPoint += 10 * Index;
        }
        else
        {
            if (AlchemyPoint >= 50)
            {
                DoomPoint += 3 * Index;
                FireDMGPoint += 0.1f * Index;
                HPPoint += 1 * Index;
                ItemPoint += 0.5f * Index;
            }

            if (AlchemyPoint >= 20 && AlchemyPoint < 50)
            {
                DoomPoint += 7 * Index;
                FireDMGPoint += 0.3f * Index;
                HPPoint += 1 * Index;
                ItemPoint += 0.5f * Index;
            }

            if (AlchemyPoint < 20)
            {
                DoomPoint += 15 * Index;
                FireDMGPoint += 0.5f * Index;
                HPPoint += 1 * Index;
                SPPoint += 1 * Index;
                ItemPoint += 1 * Index;
            }

            if (LVPoint < 40)
                HPPoint += 10 * Index;
        }

        // Grades are set from AlchemyPoint after the change, for both purchases and refunds: under
        // 10 E, 10 to 19 D, 20 to 29 C, 30 to 39 B, 40 to 49 A, 50 or more S. For example, buying
        // point 20 moves the grade from D to C.
        if (AlchemyPoint < 10)
            AlchemyProfPoint = "E";
        if (AlchemyPoint >= 10 && AlchemyPoint < 20)
            AlchemyProfPoint = "D";
        if (AlchemyPoint >= 20 && AlchemyPoint < 30)
            AlchemyProfPoint = "C";
        if (AlchemyPoint >= 30 && AlchemyPoint < 40)
            AlchemyProfPoint = "B";
        if (AlchemyPoint >= 40 && AlchemyPoint < 50)
            AlchemyProfPoint = "A";
        if (AlchemyPoint >= 50)
            AlchemyProfPoint = "S";
    }

    /// <summary>
    /// Hands control back to the bonfire main menu and deactivates the page; this stops Update, and
    /// re-enabling the page runs OnEnable again.
    /// </summary>
    public virtual void Close()
    {
        BonfireMenu.MainMenu = true;

        MenuSoundEffect.SendMessage("PlayAudio", 6);

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Input is blocked while the level-up result or help overlay is open, so no selection,
    /// purchase or confirm can happen underneath them.
    /// </summary>
    public virtual void Update()
    {
        if(!LevelUpShow.activeSelf&&!Help.activeSelf)
            Controls();
    }

}
