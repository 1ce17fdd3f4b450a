/*
 * Holds all serializable game progress: clock, player stats, position and respawn point,
 * attributes, debuffs, equipment, inventory, and per-object world flags. Field initializers give
 * the values for a new game. Scene objects use 1-based IDs into the Boolean flag arrays.
 * EnemyBlock reads and sets SpiritBlocks[ID-1], and GearBlock reads and sets Blocks[ID-1]. ID 1
 * therefore maps to index 0, and an ID larger than the array length (100 and 200 here) is out of
 * range.
 */
using System;

[System.Serializable]
[UnityEngine.SerializeField]
public class GameData
{
    /* In Game Time */
    public Int32 Hour;
    public Int32 Min;
    public Int32 Sec;

    /* Player */
    
    /* Status */
    public Int32 PlayerLV = 1 , PlayerCurrHP = 500 , PlayerMaxHP = 500 , PlayerCurrSP = 70 , PlayerMaxSP = 70,
        PlayerMaxEnergy = 100,PlayerHitCombo, PlayerATK = 120;
    /// <summary>
    /// Current energy starts equal to PlayerMaxEnergy (100) but is a float, unlike the other
    /// current/max pairs, so it can hold fractional amounts.
    /// </summary>
    public float PlayerCurrEnergy = 100, PlayerDmgAbsorb, PlayerFireDmgAbsorb, PlayerCriticChance = 5,
        PlayerCriticBonus = 25, PlayerItemDiscovery = 100;
    public Int32 PlayerItemLuck;
    public String AlchemyProficency = "E";

    /* Position */
    public float PlayerPosX = 17.5f , PlayerPosY = -0.17f;
    public Int32 PlayerScaleX = -1;
    /// <summary>
    /// The respawn bonfire position and scene start equal to the player's starting position and
    /// scene.
    /// </summary>
    public float BonFirePosX = 17.5f, BonFirePosY = -0.17f;
    public String SceneName = "TheForgottenCrypt_AncientTomb" , BonFireSceneName = "TheForgottenCrypt_AncientTomb";

    /* Atributes */
    public Int32 Life = 5, Stamina = 5, Resistence = 5, Strength = 5, Dexterity = 5, Alchemy = 5;

    /* Debuffs */
    public Boolean Poison, Burn, Blind, Doom;
    /// <summary>
    /// Each debuff has three matching entries in the same order: a Boolean state, a resistance
    /// (1000 at start) and a float accumulated value.
    /// </summary>
    public Int32 PoisonResistence = 1000, BurnResistence = 1000, BlindResistence = 1000, DoomResistence = 1000;
    /// <summary>
    /// ZombiePukeRemain adds 250 to PoisonValue per contact while Poison is false.
    /// </summary>
    public float PoisonValue, BurnValue, BlindValue, DoomValue;

    /* Weapon Type */
    public Boolean Sword, TwinAxe , Hammer , Spear , Rapier , Katana , TwinBlade , ArcaneBook , ScepterMace,TermoGuntlets;
    
    /* Equip Bonus */
    public Int32 EquipAttackBonus,EquipEnergyUsage = 15 ;
    public float EquipParryAbsorption = 10, EquipCriticChance, EquipCriticBonusDamage, EquipStunChance = 30, EquipHPDrainChance,
        EquipSPDrainChance,EquipENDrainChance,EquipSpiritDrainChance, EquipPierceChance;
    public Int32 EquipATKStability = 30;
    
    public String EquipSpecialSkill;
    public Int32 EquipSPUsage, EquipSkillID;
    
    /* Sword List */
    public Boolean[] SwordList = new Boolean[20] , TwinAxeList = new Boolean[20], HammerList = new Boolean[20],
        SpearList = new Boolean[20] , RapierList = new Boolean[20] , KatanaList = new Boolean[20] , TwinBladeList = new Boolean[20],
                    ArcaneBookList = new Boolean[20] , ScepterMaceList = new Boolean[20], TermoGuntletsList = new Boolean[20];
    /// <summary>
    /// Each weapon type has a 20-slot owned list and a matching 20-slot NotNew list at the same
    /// indexes.
    /// </summary>
    public Boolean[] NotNewSword = new Boolean[20] , NotNewTwinAxe = new Boolean[20] , NotNewHammer = new Boolean[20] , NotNewSpear = new Boolean[20],
        NotNewRapier = new Boolean[20] , NotNewKatana = new Boolean[20] , NotNewTwinBlade = new Boolean[20],
        NotNewArcaneBook = new Boolean[20], NotNewScepterMace = new Boolean[20], NotNewTermoGuntlets = new Boolean[20];
    
    /* Bonus */
    public Boolean[] ActiveBonus = new Boolean[30];

    /* Active Effects */
    public Int32 EffectENRegen;
    /// <summary>
    /// Each active effect field is followed by a float Count field; EffectMalusFreeze is the one
    /// effect without such a partner. EnigmaCandle reads EffectBonusFireAttack and
    /// EffectAttackToFire to decide whether a candle lights.
    /// </summary>
    public float ENRegenCount;
    
    public Boolean EffectPBBImmunity;
    public float PBBImmunityCount;
    
    public Boolean EffectDoomImmunity;
    public float DoomImmunityCount;
    
    public float EffectDmgAbsorb;
    public float DmgAbsorb1Count;

    public float EffectFireAbsorb;
    public float FireAbsorbCount;
    
    public Int32 EffectBonusAttack;
    public float BonusAttackCount;
    
    public Boolean EffectBonusFireAttack;
    public float BonusFireAttackCount;
    
    public float EffectDrainAttack;
    public float DrainAttackCount;

    public Boolean EffectPoisonAttack;
    public float PoisonAttackCount;
    
    public Boolean EffectCorrosiveAttack;
    public float CorrosiveAttackCount;
    
    public Boolean EffectAttackToFire;
    public float AttackToFireCount;
    
    public Int32 EffectItemDiscovery;
    public float ItemDiscoveryCount;
    
    public Int32 EffectMalusEN;
    public float MalusENCount;
    
    public Boolean EffectMalusStopItem;
    public float MalusStopItemCount;
    
    public Int32 EffectMalusFreeze;
    
    public float EffectMalusDMG;
    public float MalusDMGCount;

    public Int32 EffectMalusAttack;
    public float MalusAttackCount;
    
    /* Illusions */
    public Boolean IllusionIsSummoned;

    /// <summary>
    /// The illusion arrays each hold 10 entries indexed per illusion; IllusionExp starts at zero
    /// for all of them.
    /// </summary>
    public Int32 IllusionEquipID, IllusionActiveHP, IllusionActiveDMG , IllusionActiveDMGLink;

    /// <summary>
    /// An illusion starts at level 1 with 100 experience to the next level and 100 health.
    /// </summary>
    public Int32[] IllusionLV = { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 }, IllusionExp = new Int32[10],
        IllusionNextExp = { 100, 100, 100, 100, 100, 100, 100, 100, 100, 100 },
        IllusionMaxHP = { 100, 100, 100, 100, 100, 100, 100, 100, 100, 100 };
    
    public float IllusionActiveX,IllusionActiveY;
    
    /* Menu */
    public Int32 Slot1ItemID = 1 , Slot2ItemID, Slot3ItemID, Slot4ItemID, Slot5ItemID, Slot6ItemID, Slot7ItemID,
        Slot8ItemID;
    /// <summary>
    /// Only slot 1 starts with a nonzero item ID; the other slots start at 0.
    /// </summary>
    public Boolean Shortcut1 = true;
    
    /* Souls */
    public Int32 CurrSoulCount, RequiredSouls = 1000;
    public Boolean PlayerSoul;
    public String SoulSceneName = String.Empty;
    public float SoulX, SoulY;
    public Int32 PlayerSoulCount;

    /* DataBase */
    
    /* Doors */
    public Boolean[] Doors = new Boolean[200];
    
    /* Switch */
    public Boolean[] Switch = new Boolean[200];
    
    /* Bonfire */
    public Boolean[] BonFires = new Boolean[100];
    
    /* Building */
    public Boolean[] Building = new Boolean[200];
    
    /* Spirit Block */
    public Boolean[] SpiritBlocks = new Boolean[100];
    
    /* Block */
    public Boolean[] Blocks = new Boolean[200];

    /* Item,Material,Key */
    public Int32[] ItemQuantity = new Int32[200], MaterialQuantity = new Int32[200], KeyQuantity = new Int32[200];
    /// <summary>
    /// The quantity arrays and NotNew arrays match index for index, with 200 entries each for
    /// items, materials and keys.
    /// </summary>
    public Boolean[] NotNewItem = new Boolean[200], NotNewMaterial = new Boolean[200], NotNewKey = new Boolean[200];

    /* Equipment */
    public Int32 WeaponNumberID , EquipID;
    
    /* Treasures */
    public Boolean[] Treasures = new Boolean[500];
    
    /* Enemys */
    public Boolean[] Enemys = new Boolean[20000];
    
    /* Loots */
    public Boolean[] Loots = new Boolean[20000];
    /// <summary>
    /// LootsTimeCount has one float per entry of Loots, both sized 20000, so a loot ID indexes
    /// both.
    /// </summary>
    public float[] LootsTimeCount = new float[20000];
    
    /* Bosses */
    public Boolean[] Bosses = new Boolean[50];
    
    /* InvisibleWalls */
    public Boolean[] InvisibleWalls = new Boolean[100];
    
    /* Dialog */
    public Int32 EdgarDialogPhase = 1, VladDialogPhase = 1, GluttonDialogPhase = 1;
    
    /* Achievements */
    public Int32 ZombieDeathCount , DeformedZombieDeathCount , CarrionFeederDeathCount , IronHeadDeathCount , LittleSkeletonDeathCount ,
        PaleBawigDeathCount , ShinyMiniGolemDeathCount , SkeletonLancerDeathCount ,SkeletonSoldierDeathCount, SlimeDeathCount
        , WickedIncubatorDeathCount, WillOWispDeathCount;

    /* Patch 1 */
    public Boolean Patch1;
}
