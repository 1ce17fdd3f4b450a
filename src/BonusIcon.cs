/*
 * Runs one timed bonus or malus icon in the HUD. On enable it joins the parent's shared
 * IconsArray, applies its effect to GameData and resumes its elapsed time from the count saved
 * there. Each frame, Update re-places the icon by its list index, adds frame time and writes the
 * elapsed time back through SetBonusTimeCount. It also shrinks the duration bar and calls
 * RemoveBonus when time runs out or too many icons are listed. RemoveBonus undoes the effect,
 * clears the ActiveBonus flag and the saved count, and deactivates the object.
 */
using UnityEngine;

[System.Serializable]
public class BonusIcon : MonoBehaviour
{
    private GlobalVar Global;
    private BonusIconsHUD BonusIcons;
    /// <summary>
    /// Selects the case in every switch and the ActiveBonus slot ID-1, so IDs start at 1; an ID of
    /// 0 or one past the array's length throws.
    /// </summary>
    public int ID;
    /// <summary>
    /// Length in seconds; at 0 or below the timer never advances and the bar is drawn full.
    /// </summary>
    public float Duration;
    /// <summary>
    /// Horizontal gap between neighbouring icons; slot n sits at x = 1.652 + DistanceX * n.
    /// </summary>
    public float DistanceX;
    private int Index;
    /// <summary>
    /// Elapsed seconds, counting up from the resumed value; the time left is Duration minus this.
    /// </summary>
    private float BonusTimeCount;
    private Transform DurationBar;
    private float BarPerc;

    public virtual void  OnEnable (){
        Global = GameObject.Find ("GlobalVar").GetComponent<GlobalVar>();
        BonusIcons = transform.parent.GetComponent<BonusIconsHUD>();
        DurationBar = transform.Find("BarBG").Find("Bar");

        // Skipping icons already in the list keeps a re-enable after a plain disable (no bonfire,
        // no death) from adding the icon twice or applying its effect again.
        if(BonusIcons.IconsArray.IndexOf(this.gameObject) == -1){
            BonusIcons.IconsArray.Add(this.gameObject);//With this we can order the icons

            // Example: with two icons before it and DistanceX 0.5, Index is 2 and x becomes 1.652
            // + 1.0 = 2.652.
            Index = BonusIcons.IconsArray.IndexOf(this.gameObject);//order the position in the HUD
            float LocalPosition = 1.652f + DistanceX * Index;
            var TransPosition = transform.localPosition;
            TransPosition.x = LocalPosition;
            transform.localPosition = TransPosition;//Place the position in the HUD

            AddBonusEffects();
        }
        // Set after AddBonusEffects, so the rank factor read there still sees the flag as it was
        // before this enable.
        Global.GameData.ActiveBonus[ID-1] = true;
    }

    public virtual void  OnDisable (){
        // Only a bonfire or a player death ends the bonus on disable; any other disable keeps the
        // icon listed and its effect applied.
        if(Global.BonFireActive || Global.PlayerDeath)RemoveBonus();
    }

    /// <summary>
    /// Maps the alchemy rank letter to a multiplier from 1.1 (D) to 1.5 (S); any other letter, or a
    /// bonus whose ActiveBonus flag is already set, gets 1.
    /// </summary>
    public virtual float ItemAlchemyProficency (string Rank){
        float AlchemyPerf = 1;
        if(!Global.GameData.ActiveBonus[ID-1]){
            switch(Rank){
                case "D":
                    AlchemyPerf = 1.1f;
                    break;
                case "C":
                    AlchemyPerf = 1.2f;
                    break;
                case "B":
                    AlchemyPerf = 1.3f;
                    break;
                case "A":
                    AlchemyPerf = 1.4f;
                    break;
                case "S":
                    AlchemyPerf = 1.5f;
                    break;
            }
        }
        return AlchemyPerf;
    }

    public virtual void  RemoveBonus (){
        // Removing this icon from the shared list shifts every later icon down one index, and
        // their next Update moves them left by DistanceX.
        BonusIcons.IconsArray.Remove(this.gameObject);//whith this we can update the order of the icons

        // Resets to the first slot position so the next enable starts from the base x.
        float LocalPosition = 1.652f;
        var TransPosition = transform.localPosition;
        TransPosition.x = LocalPosition;
        transform.localPosition = TransPosition;       

        Global.GameData.ActiveBonus[ID-1] = false;
        // Clearing the saved count makes the next activation run a full Duration instead of
        // resuming.
        RemoveBonusEffects();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Applies the effect strength for ID and resumes the timer from the elapsed count stored in
    /// GameData, times the rank factor; e.g. a stored 10 s at rank C gives 12 s elapsed. An ID
    /// outside 1 to 17 changes nothing and leaves BonusTimeCount as it was.
    /// </summary>
    public virtual void  AddBonusEffects (){
        switch(ID){
            case 1: //HP regenetarion
                Global.GameData.EffectENRegen = 30;

                BonusTimeCount = Global.GameData.ENRegenCount * ItemAlchemyProficency(Global.GameData.AlchemyProficency);
                break;
            case 2: //PBB Immunity
                Global.GameData.EffectPBBImmunity = true;

                BonusTimeCount = Global.GameData.PBBImmunityCount * ItemAlchemyProficency(Global.GameData.AlchemyProficency);
                break;
            case 3: //Doom Immunity
                Global.GameData.EffectDoomImmunity = true;

                BonusTimeCount = Global.GameData.DoomImmunityCount * ItemAlchemyProficency(Global.GameData.AlchemyProficency);
                break;
            case 4: //Damage Absorption with Coin
                Global.GameData.EffectDmgAbsorb = 15f;

                BonusTimeCount = Global.GameData.DmgAbsorb1Count * ItemAlchemyProficency(Global.GameData.AlchemyProficency);
                break;
            case 5: //Fire Absorption
                Global.GameData.EffectFireAbsorb = 30f;

                BonusTimeCount = Global.GameData.FireAbsorbCount * ItemAlchemyProficency(Global.GameData.AlchemyProficency);
                break;
            case 6: //Bonus Attack
                Global.GameData.EffectBonusAttack = 20;

                BonusTimeCount = Global.GameData.BonusAttackCount * ItemAlchemyProficency(Global.GameData.AlchemyProficency);
                break;
            case 7: //Bonus Fire Attack
                Global.GameData.EffectBonusFireAttack = true;

                BonusTimeCount = Global.GameData.BonusFireAttackCount * ItemAlchemyProficency(Global.GameData.AlchemyProficency);
                break;
            case 8: //Drain Attack
                Global.GameData.EffectDrainAttack = 100;

                BonusTimeCount = Global.GameData.DrainAttackCount * ItemAlchemyProficency(Global.GameData.AlchemyProficency);
                break;
            case 9: //Poison Attack
                Global.GameData.EffectPoisonAttack = true;

                BonusTimeCount = Global.GameData.PoisonAttackCount * ItemAlchemyProficency(Global.GameData.AlchemyProficency);
                break;
            case 10: //Corrosive Attack
                Global.GameData.EffectCorrosiveAttack = true;

                BonusTimeCount = Global.GameData.CorrosiveAttackCount * ItemAlchemyProficency(Global.GameData.AlchemyProficency);
                break;
            case 11: //Attack To Fire
                Global.GameData.EffectAttackToFire = true;

                BonusTimeCount = Global.GameData.AttackToFireCount * ItemAlchemyProficency(Global.GameData.AlchemyProficency);
                break;
            case 12: //Item Discovery
                Global.GameData.EffectItemDiscovery = 5;

                BonusTimeCount = Global.GameData.ItemDiscoveryCount * ItemAlchemyProficency(Global.GameData.AlchemyProficency);
                break;
            case 13: //Mal HP
                Global.GameData.EffectMalusEN = 10;

                BonusTimeCount = Global.GameData.MalusENCount * ItemAlchemyProficency(Global.GameData.AlchemyProficency);
                break;
            case 14: //Cannot Use Items
                Global.GameData.EffectMalusStopItem = true;

                BonusTimeCount = Global.GameData.MalusStopItemCount * ItemAlchemyProficency(Global.GameData.AlchemyProficency);
                break;
            // Slow Action sets no count and has no case in SetBonusTimeCount.
            case 15: //Slow Action
                Global.GameData.EffectMalusFreeze = 10;
                break;
            case 16: //MalusDMG
                Global.GameData.EffectMalusDMG = 15;

                BonusTimeCount = Global.GameData.MalusDMGCount * ItemAlchemyProficency(Global.GameData.AlchemyProficency);
                break;
            case 17: //MalusAttack
                Global.GameData.EffectMalusAttack = 20;

                BonusTimeCount = Global.GameData.MalusAttackCount * ItemAlchemyProficency(Global.GameData.AlchemyProficency);
                break;

        }
    }

    /// <summary>
    /// Reverses AddBonusEffects by setting the effect value for ID back to zero or false and
    /// zeroing its stored count; Slow Action has only the value to reset.
    /// </summary>
    public virtual void  RemoveBonusEffects (){
        switch(ID){
            case 1: //HP regenetarion
                Global.GameData.EffectENRegen = 0;

                Global.GameData.ENRegenCount = 0;
                break;
            case 2: //PBB Immunity
                Global.GameData.EffectPBBImmunity = false;

                Global.GameData.PBBImmunityCount = 0;
                break;
            case 3: //Doom Immunity
                Global.GameData.EffectDoomImmunity = false;

                Global.GameData.DoomImmunityCount = 0;
                break;
            case 4: //Damage Absorption with Coin
                Global.GameData.EffectDmgAbsorb = 0f;

                Global.GameData.DmgAbsorb1Count = 0;
                break;
            case 5: //Fire Absorption
                Global.GameData.EffectFireAbsorb = 0f;

                Global.GameData.FireAbsorbCount = 0;
                break;
            case 6: //Bonus Attack
                Global.GameData.EffectBonusAttack = 0;

                Global.GameData.BonusAttackCount = 0;
                break;
            case 7: //Bonus Fire Attack
                 Global.GameData.EffectBonusFireAttack = false;

                Global.GameData.BonusFireAttackCount = 0;
                break;
            case 8: //Drain Attack
                Global.GameData.EffectDrainAttack = 0;

                Global.GameData.DrainAttackCount = 0;
                break;
            case 9: //Poison Attack
                 Global.GameData.EffectPoisonAttack =  false;

                Global.GameData.PoisonAttackCount = 0;
                break;
            case 10: //Corrosive Attack
                Global.GameData.EffectCorrosiveAttack = false;

                Global.GameData.CorrosiveAttackCount = 0;
                break;
            case 11: //Attack To Fire
                Global.GameData.EffectAttackToFire = false;

                Global.GameData.AttackToFireCount = 0;
                break;
            case 12: //Item Discovery
                Global.GameData.EffectItemDiscovery = 0;

                Global.GameData.ItemDiscoveryCount = 0;
                break;
            case 13: //Mal HP
                Global.GameData.EffectMalusEN =  0;

                Global.GameData.MalusENCount = 0;
                break;
            case 14: //Cannot Use Items
                Global.GameData.EffectMalusStopItem = false;

                Global.GameData.MalusStopItemCount = 0;
                break;
            case 15: //Slow Action
                Global.GameData.EffectMalusFreeze = 0;
                break;
            case 16: //MalusDMG
                Global.GameData.EffectMalusDMG =  0;

                Global.GameData.MalusDMGCount = 0;
                break;
            case 17: //MalusAttack
                Global.GameData.EffectMalusAttack = 0;

                Global.GameData.MalusAttackCount = 0;
                break;

        }
    }

    /// <summary>
    /// Called every frame while timing, so GameData holds the latest elapsed time for
    /// AddBonusEffects to read on a later enable; ID 15 and unknown IDs store nothing.
    /// </summary>
    public virtual void  SetBonusTimeCount (){
        switch(ID){
            case 1: //HP regenetarion
                 Global.GameData.ENRegenCount = BonusTimeCount;
                break;
            case 2: //PBB Immunity
                 Global.GameData.PBBImmunityCount = BonusTimeCount;
                break;
            case 3: //Doom Immunity
                 Global.GameData.DoomImmunityCount = BonusTimeCount;
                break;
            case 4: //Damage Absorption 
                 Global.GameData.DmgAbsorb1Count = BonusTimeCount;
                break;
            case 5: //Fire Absorption
                 Global.GameData.FireAbsorbCount = BonusTimeCount;
                break;
            case 6: //Bonus Attack
                 Global.GameData.BonusAttackCount = BonusTimeCount;
                break;
            case 7: //Bonus Fire Attack
                 Global.GameData.BonusFireAttackCount = BonusTimeCount;
                break;
            case 8: //Drain Attack
                 Global.GameData.DrainAttackCount = BonusTimeCount;
                break;
            case 9: //Poison Attack
                 Global.GameData.PoisonAttackCount = BonusTimeCount;
                break;
            case 10: //Corrosive Attack
                 Global.GameData.CorrosiveAttackCount = BonusTimeCount;
                break;
            case 11: //Attack To Fire
                 Global.GameData.AttackToFireCount = BonusTimeCount;
                break;
            case 12: //Item Discovery
                 Global.GameData.ItemDiscoveryCount = BonusTimeCount;
                break;
            case 13: //MalusHP
                 Global.GameData.MalusENCount = BonusTimeCount;
                break;
            case 14: //Cannot Use Items
                 Global.GameData.MalusStopItemCount = BonusTimeCount;
                break;
            case 16: //MalusDMG
                 Global.GameData.MalusDMGCount = BonusTimeCount;
                break;
            case 17: //MalusAttack
                 Global.GameData.MalusAttackCount = BonusTimeCount;
                break;
        }
    }

    /// <summary>
    /// Zeroing the elapsed time refills the bar and restarts the full Duration; the next Update
    /// writes the zero to GameData.
    /// </summary>
    public virtual void  ChargeTime (){
        BonusTimeCount = 0;//restart the count
    }

    // Update is called once per frame
    public virtual void  Update (){
        // Recomputed each frame because other icons may have left the list and shifted this one's
        // index.
        Index = BonusIcons.IconsArray.IndexOf(this.gameObject);//order the position in the HUD
        float LocalPosition = 1.652f + DistanceX * Index;
        var TransPosition = transform.localPosition;
        TransPosition.x = LocalPosition;
        transform.localPosition = TransPosition;//Place the position in the HUD

        if(Duration > 0){//Count the time
            // Timing runs only for a positive Duration.
            BonusTimeCount += Time.deltaTime;
            SetBonusTimeCount();
        }
        // && binds tighter than ||. The icon goes when its time is up, with ID 17 exempt, or when
        // it is first in the list and more than eight icons are listed, so a ninth icon pushes out
        // the oldest. With Duration 0 the time test passes at once, so only ID 17 stays.
        if(Duration - BonusTimeCount <= 0 && ID != 17 || Index == 0 && BonusIcons.IconsArray.Count > 8){//Remove the icon
            RemoveBonus();
        }
        if(Duration > 0){
            // Remaining share as a percentage; e.g. Duration 60 with 15 s elapsed gives 75, so the
            // bar's x scale becomes 0.75.
            BarPerc = (Duration - BonusTimeCount) * 100 / Duration;
            float Perc = BarPerc/100;
            var DurBar = DurationBar.localScale;
            DurBar.x = Perc;
            DurationBar.localScale = DurBar;
        }else{
            // With no positive Duration there is nothing to count down, so the bar stays full.
            float Perc = 1;
            var DurBar = DurationBar.localScale;
            DurBar.x = Perc;
            DurationBar.localScale = DurBar;
        }
    }
}
