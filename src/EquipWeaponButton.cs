/*
 * Drives one entry in a weapon-equip scrolling list. On enable it finds the shared game objects,
 * checks whether the player has this weapon slot, and either fills in the label or hides the
 * entry. Each frame, Update hides the entry outside the UpLimit/DownLimit window; while the entry
 * is the scroll view's current selection, it clears its new flag, refreshes the description panel
 * once and toggles equipping on a confirm press. Equip and DisEquip write the chosen weapon's
 * stats into the shared Global.GameData, which every entry reads to decide whether to show its E
 * marker. OnEnable must run before Update, CheckWeaponsType or RemoveNew, because they use the
 * references it caches.
 */
using UnityEngine;
[System.Serializable]

public class EquipWeaponButton : MonoBehaviour {

    /// <summary>
    /// Shared game state. OnEnable looks it up by the GlobalVar object name, and Equip repeats the
    /// lookup if it is still unset.
    /// </summary>
    private  GlobalVar Global;

    /// <summary>
    /// Source of the weapon names, descriptions, skill names and the New label text, found under
    /// the main camera.
    /// </summary>
    private  GameSystem GameSystem;
    
    /// <summary>
    /// Scene weapon controller on the Player object. It is only set in OnEnable, so Equip and
    /// DisEquip check it for null.
    /// </summary>
    private  PlayerWeapons PlayerWeapons;

    /// <summary>
    /// Taken from Parent. It supplies the selection index IDCount, the Help overlay, the
    /// description panel, the sound object and the ActiveButtonArray list.
    /// </summary>
    private  EquipScrollView ScrollView;
    
    /// <summary>
    /// The Container child that holds this entry's visuals; hiding it hides the entry while this
    /// script keeps running.
    /// </summary>
    private  GameObject Button;
    /// <summary>
    /// Marker under Container, shown only while this exact weapon is the equipped one.
    /// </summary>
    private  GameObject E;
    
    /// <summary>
    /// Inspector-assigned object that must carry the EquipScrollView component, or OnEnable fails.
    /// </summary>
    public  GameObject Parent;
    /// <summary>
    /// 1-based slot within the weapon type; every array lookup uses EquipID-1, so 0 would index -1.
    /// </summary>
    public  int EquipID;
    /// <summary>
    /// Position of this entry in the list, compared with ScrollView.IDCount to tell whether it is
    /// selected.
    /// </summary>
    public  int ID;
    
    /// <summary>
    /// Vertical bounds in local space; Update shows the entry only while it lies between them, with
    /// a 0.02 margin.
    /// </summary>
    public  Transform UpLimit;
    public  Transform DownLimit;
    
    //weapons
    public  bool Sword;
    public  bool TwinAxe;
    public  bool Hammer;
    public  bool Spear;
    public  bool Rapier;
    public  bool Katana;
    public  bool TwinBlade;
    public  bool ScepterMace;
    public  bool ArcaneBook;
    public  bool TermoGuntlets;
    
    //weapon stats
    private  string Name;
    private  string Description;
    /// <summary>
    /// Stat values set in the inspector. Equip copies them into the matching Equip fields of
    /// GameData, adding ATK on top of the rank bonus.
    /// </summary>
    public  int ATK;
    public  int EnergyUsage;
    public  float ParryAbsorption;
    public  float CriticChance;
    public  float CriticBonusDamage;
    public  float StunChance;
    public  float HPDrainChance;
    public  float SPDrainChance;
    public  float ENDrainChance;
    public  float SpiritDrainChance;
    public  float PierceChance;
    public  int ATKStability;
    private  string SpecialSkill;
    public  int SPUsage;
    /// <summary>
    /// 1-based index into the per-type skill name tables, also stored as GameData.EquipSkillID on
    /// equip.
    /// </summary>
    public  int SkillID = 1;
    
    //player stat bonus
    public  string Life = "";
    public  string Stamina = "";
    public  string Resistence = "";
    public  string Strenght = "";
    public  string Dexterity = "";
    public  string Alchemy = "";
    
    /// <summary>
    /// Scratch copies of the stat last read during a bonus calculation; each is used right after it
    /// is assigned and never read back later.
    /// </summary>
    private  int LifeLV;
    private  int StaminaLV;
    private  int ResistenceLV;
    private  int StrenghtLV;
    private  int DexterityLV;
    private  int AlchemyLV;
    
    /// <summary>
    /// Set once the description panel has been filled for the current selection and cleared when
    /// the selection moves elsewhere, so the panel is refreshed once per selection rather than
    /// every frame.
    /// </summary>
    private  bool CheckOneTime;
    
    private  GameObject New;
    private  TextMesh ButtonName;

    /// <summary>
    /// Weapon type code from 1 to 10, set by CheckWeaponsType, or 0 when no marked slot was found.
    /// It is paired with EquipID to identify the equipped weapon.
    /// </summary>
    public  int WeaponNumberID;

   /// <summary>
   /// Caches every reference by object name or child path, so the children Container, New, Name and
   /// E must exist. It then re-reads the weapon state, because it runs again each time the object
   /// is re-enabled.
   /// </summary>
   public virtual void  OnEnable (){
        Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
        GameSystem =  Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
        ScrollView = Parent.GetComponent<EquipScrollView>();
        Button = transform.Find("Container").gameObject;
        New = Button.transform.Find("New").gameObject;
        ButtonName = Button.transform.Find("Name").GetComponent<TextMesh>();
        PlayerWeapons = GameObject.Find("Player").GetComponent<PlayerWeapons>();

        E = Button.transform.Find("E").gameObject;
        
        // Clearing this forces the description panel to refresh if this entry is selected when the
        // object is re-enabled.
        CheckOneTime = false;

        CheckWeaponsType();

        New.GetComponent<TextMesh>().text = GameSystem.New;
    }
    
    /// <summary>
    /// Each block handles one weapon flag. If GameData marks slot EquipID-1 of that type, the block
    /// fills the label, caches the name, description and skill, sets WeaponNumberID, adds this
    /// object to ScrollView.ActiveButtonArray, and hides New if the slot was already seen.
    /// Otherwise it hides Container.
    /// </summary>
    public virtual void CheckWeaponsType(){
    	// Reset first so that an entry with no flag, or an unmarked slot, ends with 0, which also
    	// keeps Update from showing it.
    	WeaponNumberID = 0;
        if(Sword){
            if(Global.GameData.SwordList[EquipID-1]){
                ButtonName.text = GameSystem.SwordName[EquipID-1];
                Name = GameSystem.SwordName[EquipID-1];
                Description = GameSystem.SwordDesc[EquipID-1];

                // The skill is looked up by SkillID, not EquipID, so several slots can share one
                // skill name.
                SpecialSkill = GameSystem.SwordSkill[SkillID-1];

                // Type codes run Sword 1, TwinAxe 2 and so on up to TermoGuntlets 10;
                // Global.GameData.WeaponNumberID holds the same codes.
                WeaponNumberID = 1;
                ScrollView.ActiveButtonArray.Add(transform.gameObject);
                if(Global.GameData.NotNewSword[EquipID-1])
                    New.SetActive(false);
            }else{
                // The hidden entry keeps WeaponNumberID 0, so Update does not show it again.
                Button.SetActive(false);
            }
        
        }
        
        // If more than one flag is set, later blocks overwrite the label, cached text and
        // WeaponNumberID.
        if(TwinAxe){
            if(Global.GameData.TwinAxeList[EquipID-1]){
                ButtonName.text = GameSystem.TwinAxeName[EquipID-1];
                Name = GameSystem.TwinAxeName[EquipID-1];
                Description = GameSystem.TwinAxeDesc[EquipID-1];

                SpecialSkill = GameSystem.TwinAxeSkill[SkillID-1];

                WeaponNumberID = 2;
                ScrollView.ActiveButtonArray.Add(transform.gameObject);
                if(Global.GameData.NotNewTwinAxe[EquipID-1])
                    New.SetActive(false);
            }else{
                Button.SetActive(false);
            }
        }
        
        if(Hammer){
            if(Global.GameData.HammerList[EquipID-1]){
                ButtonName.text = GameSystem.HammerName[EquipID-1];
                Name = GameSystem.HammerName[EquipID-1];
                Description = GameSystem.HammerDesc[EquipID-1];

                SpecialSkill = GameSystem.HammerSkill[SkillID-1];

                WeaponNumberID = 3;
                ScrollView.ActiveButtonArray.Add(transform.gameObject);
                if(Global.GameData.NotNewHammer[EquipID-1])
                    New.SetActive(false);
            }else{
                Button.SetActive(false);
            }
        }
        
        if(Spear){
            if(Global.GameData.SpearList[EquipID-1]){
                ButtonName.text = GameSystem.SpearName[EquipID-1];
                Name = GameSystem.SpearName[EquipID-1];
                Description = GameSystem.SpearDesc[EquipID-1];

                SpecialSkill = GameSystem.SpearSkill[SkillID-1];

                WeaponNumberID = 4;
                ScrollView.ActiveButtonArray.Add(transform.gameObject);
                if(Global.GameData.NotNewSpear[EquipID-1])
                    New.SetActive(false);
            }else{
                Button.SetActive(false);
            }
        }
        
        if(Rapier){
            if(Global.GameData.RapierList[EquipID-1]){
                ButtonName.text = GameSystem.RapierName[EquipID-1];
                Name = GameSystem.RapierName[EquipID-1];
                Description = GameSystem.RapierDesc[EquipID-1];

                SpecialSkill = GameSystem.RapierSkill[SkillID-1];

                WeaponNumberID = 5;
                ScrollView.ActiveButtonArray.Add(transform.gameObject);
                if(Global.GameData.NotNewRapier[EquipID-1])
                    New.SetActive(false);
            }else{
                Button.SetActive(false);
            }
        }
        
        if(Katana){
            if(Global.GameData.KatanaList[EquipID-1]){
                ButtonName.text = GameSystem.KatanaName[EquipID-1];
                Name = GameSystem.KatanaName[EquipID-1];
                Description = GameSystem.KatanaDesc[EquipID-1];

                SpecialSkill = GameSystem.KatanaSkill[SkillID-1];

                WeaponNumberID = 6;
                ScrollView.ActiveButtonArray.Add(transform.gameObject);
                if(Global.GameData.NotNewKatana[EquipID-1])
                    New.SetActive(false);
            }else{
                Button.SetActive(false);
            }
        }
        
        if(TwinBlade){
            if(Global.GameData.TwinBladeList[EquipID-1]){
                ButtonName.text = GameSystem.TwinBladeName[EquipID-1];
                Name = GameSystem.TwinBladeName[EquipID-1];
                Description = GameSystem.TwinBladeDesc[EquipID-1];

                SpecialSkill = GameSystem.TwinBladeSkill[SkillID-1];

                WeaponNumberID = 7;
                ScrollView.ActiveButtonArray.Add(transform.gameObject);
                if(Global.GameData.NotNewTwinBlade[EquipID-1])
                    New.SetActive(false);
            }else{
                Button.SetActive(false);
            }
        }
        
        if(ScepterMace){
            if(Global.GameData.ScepterMaceList[EquipID-1]){
                ButtonName.text = GameSystem.ScepterMaceName[EquipID-1];
                Name = GameSystem.ScepterMaceName[EquipID-1];
                Description = GameSystem.ScepterMaceDesc[EquipID-1];

                SpecialSkill = GameSystem.ScepterMaceSkill[SkillID-1];

                WeaponNumberID = 8;
                ScrollView.ActiveButtonArray.Add(transform.gameObject);
                if(Global.GameData.NotNewScepterMace[EquipID-1])
                    New.SetActive(false);
            }else{
                Button.SetActive(false);
            }
        }
        
        if(ArcaneBook){
            if(Global.GameData.ArcaneBookList[EquipID-1]){
                ButtonName.text = GameSystem.ArcaneBookName[EquipID-1];
                Name = GameSystem.ArcaneBookName[EquipID-1];
                Description = GameSystem.ArcaneBookDesc[EquipID-1];

                SpecialSkill = GameSystem.ArcaneBookSkill[SkillID-1];

                WeaponNumberID = 9;
                ScrollView.ActiveButtonArray.Add(transform.gameObject);
                if(Global.GameData.NotNewArcaneBook[EquipID-1])
                    New.SetActive(false);
            }else{
                Button.SetActive(false);
            }
        }
        
        if(TermoGuntlets){
            if(Global.GameData.TermoGuntletsList[EquipID-1]){
                ButtonName.text = GameSystem.TermoGuntletsName[EquipID-1];
                Name = GameSystem.TermoGuntletsName[EquipID-1];
                Description = GameSystem.TermoGuntletsDesc[EquipID-1];

                SpecialSkill = GameSystem.TermoGuntletsSkill[SkillID-1];

                WeaponNumberID = 10;
                ScrollView.ActiveButtonArray.Add(transform.gameObject);
                if(Global.GameData.NotNewTermoGuntlets[EquipID-1])
                    New.SetActive(false);
            }else{
                Button.SetActive(false);
            }
        }

        // Both values must match because EquipID repeats across types: slot 3 of Sword and slot 3
        // of Hammer share EquipID 3 but differ in WeaponNumberID.
        if(EquipID == Global.GameData.EquipID && WeaponNumberID == Global.GameData.WeaponNumberID)
                E.SetActive(true);
            else
                E.SetActive(false);
    }

   /// <summary>
   /// Marks this slot as seen in the per-type NotNew list of GameData and hides the label. Update
   /// calls it every frame while the entry is selected, which has no further effect because it only
   /// ever sets true.
   /// </summary>
   public virtual void RemoveNew(){
        if(Sword)
            Global.GameData.NotNewSword[EquipID-1] = true;
        if(TwinAxe)
            Global.GameData.NotNewTwinAxe[EquipID-1] = true;
        if(Hammer)
            Global.GameData.NotNewHammer[EquipID-1] = true;
        if(Spear)
            Global.GameData.NotNewSpear[EquipID-1] = true;
        if(Rapier)
            Global.GameData.NotNewRapier[EquipID-1] = true;
        if(Katana)
            Global.GameData.NotNewKatana[EquipID-1] = true;
        if(TwinBlade)
            Global.GameData.NotNewTwinBlade[EquipID-1] = true;
        if(ScepterMace)
            Global.GameData.NotNewScepterMace[EquipID-1] = true;
        if(ArcaneBook)
            Global.GameData.NotNewArcaneBook[EquipID-1] = true;
        if(TermoGuntlets)
            Global.GameData.NotNewTermoGuntlets[EquipID-1] = true;

        New.SetActive(false);
    }
    
    /// <summary>
    /// Returns GameData to the no-weapon state: no type flag set, EquipID and WeaponNumberID at 0,
    /// and fixed baseline stats.
    /// </summary>
    public virtual void DisEquip(){
        // EquipID 0 matches no entry, since every entry's EquipID is 1-based, so each entry's E
        // check turns its marker off.
        Global.GameData.EquipID = 0;
        Global.GameData.EquipAttackBonus = 0;

        Global.GameData.Sword = false;
        Global.GameData.TwinAxe = false;
        Global.GameData.Hammer = false;
        Global.GameData.Spear = false;
        Global.GameData.Rapier = false;
        Global.GameData.Katana = false;
        Global.GameData.TwinBlade = false;
        Global.GameData.ScepterMace = false;
        Global.GameData.ArcaneBook = false;
        Global.GameData.TermoGuntlets = false;

        Global.GameData.EquipAttackBonus = 0;
        // The baseline values are not all zero: energy usage, parry absorption, stun chance and
        // attack stability keep fixed amounts.
        Global.GameData.EquipEnergyUsage = 15;
        Global.GameData.EquipParryAbsorption = 10;
        Global.GameData.EquipCriticChance = 0;
        Global.GameData.EquipCriticBonusDamage = 0;
        Global.GameData.EquipStunChance = 30;
        Global.GameData.EquipHPDrainChance = 0;
        Global.GameData.EquipSPDrainChance = 0;
        Global.GameData.EquipENDrainChance = 0;
        Global.GameData.EquipSpiritDrainChance = 0;
        Global.GameData.EquipPierceChance = 0;
        Global.GameData.EquipATKStability = 30;

        Global.GameData.EquipSpecialSkill = "-";
        Global.GameData.EquipSPUsage = 0;

        Global.GameData.WeaponNumberID = 0;

        // PlayerWeapons is null when this runs before OnEnable; in that case the scene weapons are
        // left as they are.
        if(PlayerWeapons != null)
            PlayerWeapons.DeactiveAllWeapon();
    }
    
    /// <summary>
    /// Clears any previous weapon through DisEquip, then writes this entry's type flag,
    /// identifiers, attack bonus and stats into GameData.
    /// </summary>
    public virtual void Equip(){
        // Lets Equip run before OnEnable has cached Global.
        if(Global == null)
        Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
        // Must come first: it zeroes EquipAttackBonus and every type flag, which the lines below
        // add to and set.
        DisEquip();
        if(Sword)
            Global.GameData.Sword = true;
        if(TwinAxe)
            Global.GameData.TwinAxe = true;
        if(Hammer)
            Global.GameData.Hammer = true;
        if(Spear)
            Global.GameData.Spear = true;
        if(Rapier)
            Global.GameData.Rapier = true;
        if(Katana)
            Global.GameData.Katana = true;
        if(TwinBlade)
            Global.GameData.TwinBlade = true;
        if(ScepterMace)
            Global.GameData.ScepterMace = true;
        if(ArcaneBook)
            Global.GameData.ArcaneBook = true;
        if(TermoGuntlets)
            Global.GameData.TermoGuntlets = true;
        
        Global.GameData.EquipID = EquipID;
        Global.GameData.EquipSkillID = SkillID;

        Global.GameData.WeaponNumberID = WeaponNumberID;

        // ShowWeapon runs only after the type flags, EquipID and WeaponNumberID are already in
        // GameData.
        if(PlayerWeapons != null){
            PlayerWeapons.DeactiveAllWeapon();
            PlayerWeapons.ShowWeapon();
        }

        // The rank bonus is the stat times the rank factor, truncated toward zero by the int cast.
        // For example, Strength 15 at rank B adds 12, and Dexterity 7 at rank C adds 4 because 4.9
        // is cut to 4. Each stat is truncated on its own before summing.
        if(Life == "S"){
            LifeLV = Global.GameData.Life;
            Global.GameData.EquipAttackBonus += (int)(LifeLV*(float)1);
        }else if(Life == "A"){
            LifeLV = Global.GameData.Life;
            Global.GameData.EquipAttackBonus += (int)(LifeLV*(float)0.9);
        }else if(Life == "B"){
            LifeLV = Global.GameData.Life;
            Global.GameData.EquipAttackBonus += (int)(LifeLV*(float)0.8);
        }else if(Life == "C"){
            LifeLV = Global.GameData.Life;
            Global.GameData.EquipAttackBonus += (int)(LifeLV*(float)0.7);
        }else if(Life == "D"){
            LifeLV = Global.GameData.Life;
            Global.GameData.EquipAttackBonus += (int)(LifeLV*(float)0.6);
        }else if(Life == "E"){
            LifeLV = Global.GameData.Life;
            Global.GameData.EquipAttackBonus += (int)(LifeLV*(float)0.5);
        }
        
        if(Stamina == "S"){
            StaminaLV = Global.GameData.Stamina;
            Global.GameData.EquipAttackBonus += (int)(StaminaLV*(float)1);
        }else if(Stamina == "A"){
            StaminaLV = Global.GameData.Stamina;
            Global.GameData.EquipAttackBonus += (int)(StaminaLV*(float)0.9);
        }else if(Stamina == "B"){
            StaminaLV = Global.GameData.Stamina;
            Global.GameData.EquipAttackBonus += (int)(StaminaLV*(float)0.8);
        }else if(Stamina == "C"){
            StaminaLV = Global.GameData.Stamina;
            Global.GameData.EquipAttackBonus += (int)(StaminaLV*(float)0.7);
        }else if(Stamina == "D"){
            StaminaLV = Global.GameData.Stamina;
            Global.GameData.EquipAttackBonus += (int)(StaminaLV*(float)0.6);
        }else if(Stamina == "E"){
            StaminaLV = Global.GameData.Stamina;
            Global.GameData.EquipAttackBonus += (int)(StaminaLV*(float)0.5);
        }
        
        if(Resistence == "S"){
            ResistenceLV = Global.GameData.Resistence;
            Global.GameData.EquipAttackBonus += (int)(ResistenceLV*(float)1);
        }else if(Resistence == "A"){
            ResistenceLV = Global.GameData.Resistence;
            Global.GameData.EquipAttackBonus += (int)(ResistenceLV*(float)0.9);
        }else if(Resistence == "B"){
            ResistenceLV = Global.GameData.Resistence;
            Global.GameData.EquipAttackBonus += (int)(ResistenceLV*(float)0.8);
        }else if(Resistence == "C"){
            ResistenceLV = Global.GameData.Resistence;
            Global.GameData.EquipAttackBonus += (int)(ResistenceLV*(float)0.7);
        }else if(Resistence == "D"){
            ResistenceLV = Global.GameData.Resistence;
            Global.GameData.EquipAttackBonus += (int)(ResistenceLV*(float)0.6);
        }else if(Resistence == "E"){
            ResistenceLV = Global.GameData.Resistence;
            Global.GameData.EquipAttackBonus += (int)(ResistenceLV*(float)0.5);
        }
        
        if(Strenght == "S"){
            StrenghtLV = Global.GameData.Strength;
            Global.GameData.EquipAttackBonus += (int)(StrenghtLV*(float)1);
        }else if(Strenght == "A"){
            StrenghtLV = Global.GameData.Strength;
            Global.GameData.EquipAttackBonus += (int)(StrenghtLV*(float)0.9);
        }else if(Strenght == "B"){
            StrenghtLV = Global.GameData.Strength;
            Global.GameData.EquipAttackBonus += (int)(StrenghtLV*(float)0.8);
        }else if(Strenght == "C"){
            StrenghtLV = Global.GameData.Strength;
            Global.GameData.EquipAttackBonus += (int)(StrenghtLV*(float)0.7);
        }else if(Strenght == "D"){
            StrenghtLV = Global.GameData.Strength;
            Global.GameData.EquipAttackBonus += (int)(StrenghtLV*(float)0.6);
        }else if(Strenght == "E"){
            StrenghtLV = Global.GameData.Strength;
            Global.GameData.EquipAttackBonus += (int)(StrenghtLV*(float)0.5);
        }
        
        if(Dexterity == "S"){
            DexterityLV = Global.GameData.Dexterity;
            Global.GameData.EquipAttackBonus += (int)(DexterityLV*(float)1);
        }else if(Dexterity == "A"){
            DexterityLV = Global.GameData.Dexterity;
            Global.GameData.EquipAttackBonus += (int)(DexterityLV*(float)0.9);
        }else if(Dexterity == "B"){
            DexterityLV = Global.GameData.Dexterity;
            Global.GameData.EquipAttackBonus += (int)(DexterityLV*(float)0.8);
        }else if(Dexterity == "C"){
            DexterityLV = Global.GameData.Dexterity;
            Global.GameData.EquipAttackBonus += (int)(DexterityLV*(float)0.7);
        }else if(Dexterity == "D"){
            DexterityLV = Global.GameData.Dexterity;
            Global.GameData.EquipAttackBonus += (int)(DexterityLV*(float)0.6);
        }else if(Dexterity == "E"){
            DexterityLV = Global.GameData.Dexterity;
            Global.GameData.EquipAttackBonus += (int)(DexterityLV*(float)0.5);
        }
        
        if(Alchemy == "S"){
            AlchemyLV = Global.GameData.Alchemy;
            Global.GameData.EquipAttackBonus += (int)(AlchemyLV*(float)1);
        }else if(Alchemy == "A"){
            AlchemyLV = Global.GameData.Alchemy;
            Global.GameData.EquipAttackBonus += (int)(AlchemyLV*(float)0.9);
        }else if(Alchemy == "B"){
            AlchemyLV = Global.GameData.Alchemy;
            Global.GameData.EquipAttackBonus += (int)(AlchemyLV*(float)0.8);
        }else if(Alchemy == "C"){
            AlchemyLV = Global.GameData.Alchemy;
            Global.GameData.EquipAttackBonus += (int)(AlchemyLV*(float)0.7);
        }else if(Alchemy == "D"){
            AlchemyLV = Global.GameData.Alchemy;
            Global.GameData.EquipAttackBonus += (int)(AlchemyLV*(float)0.6);
        }else if(Alchemy == "E"){
            AlchemyLV = Global.GameData.Alchemy;
            Global.GameData.EquipAttackBonus += (int)(AlchemyLV*(float)0.5);
        }
        
        // Weapon ATK goes on top, so EquipAttackBonus equals CheckATKBonusByRank() plus ATK; with
        // ATK 20 and the two bonuses above, it ends at 36.
        Global.GameData.EquipAttackBonus += ATK;
        
        // The remaining stats replace the DisEquip baselines outright rather than adding to them.
        Global.GameData.EquipEnergyUsage = EnergyUsage;
        
        Global.GameData.EquipParryAbsorption = ParryAbsorption;
        
        Global.GameData.EquipCriticChance = CriticChance;
        
        Global.GameData.EquipCriticBonusDamage = CriticBonusDamage;
        
        Global.GameData.EquipStunChance = StunChance;
        
        Global.GameData.EquipHPDrainChance = HPDrainChance;
        
        Global.GameData.EquipSPDrainChance = SPDrainChance;
        
        Global.GameData.EquipENDrainChance = ENDrainChance;
        
        Global.GameData.EquipSpiritDrainChance = SpiritDrainChance;
        
        Global.GameData.EquipPierceChance = PierceChance;
        
        Global.GameData.EquipATKStability = ATKStability;
        
        // This is the value cached by CheckWeaponsType; it is still null if that has not run.
        Global.GameData.EquipSpecialSkill = SpecialSkill;
        
        Global.GameData.EquipSPUsage = SPUsage;
    }

   /// <summary>
   /// Uses the same rank table as Equip, but sums into a local value without weapon ATK and without
   /// touching GameData. This lets the description panel show the bonus for a weapon that is not
   /// equipped. Both copies of the table must change together.
   /// </summary>
   public virtual int CheckATKBonusByRank(){
        int ATKBonus = 0;

        if(Life == "S"){
            LifeLV = Global.GameData.Life;
            ATKBonus += (int)(LifeLV*(float)1);
        }else if(Life == "A"){
            LifeLV = Global.GameData.Life;
            ATKBonus += (int)(LifeLV*(float)0.9);
        }else if(Life == "B"){
            LifeLV = Global.GameData.Life;
            ATKBonus += (int)(LifeLV*(float)0.8);
        }else if(Life == "C"){
            LifeLV = Global.GameData.Life;
            ATKBonus += (int)(LifeLV*(float)0.7);
        }else if(Life == "D"){
            LifeLV = Global.GameData.Life;
            ATKBonus += (int)(LifeLV*(float)0.6);
        }else if(Life == "E"){
            LifeLV = Global.GameData.Life;
            ATKBonus += (int)(LifeLV*(float)0.5);
        }
        
        if(Stamina == "S"){
            StaminaLV = Global.GameData.Stamina;
            ATKBonus += (int)(StaminaLV*(float)1);
        }else if(Stamina == "A"){
            StaminaLV = Global.GameData.Stamina;
            ATKBonus += (int)(StaminaLV*(float)0.9);
        }else if(Stamina == "B"){
            StaminaLV = Global.GameData.Stamina;
            ATKBonus += (int)(StaminaLV*(float)0.8);
        }else if(Stamina == "C"){
            StaminaLV = Global.GameData.Stamina;
            ATKBonus += (int)(StaminaLV*(float)0.7);
        }else if(Stamina == "D"){
            StaminaLV = Global.GameData.Stamina;
            ATKBonus += (int)(StaminaLV*(float)0.6);
        }else if(Stamina == "E"){
            StaminaLV = Global.GameData.Stamina;
            ATKBonus += (int)(StaminaLV*(float)0.5);
        }
        
        if(Resistence == "S"){
            ResistenceLV = Global.GameData.Resistence;
            ATKBonus += (int)(ResistenceLV*(float)1);
        }else if(Resistence == "A"){
            ResistenceLV = Global.GameData.Resistence;
            ATKBonus += (int)(ResistenceLV*(float)0.9);
        }else if(Resistence == "B"){
            ResistenceLV = Global.GameData.Resistence;
            ATKBonus += (int)(ResistenceLV*(float)0.8);
        }else if(Resistence == "C"){
            ResistenceLV = Global.GameData.Resistence;
            ATKBonus += (int)(ResistenceLV*(float)0.7);
        }else if(Resistence == "D"){
            ResistenceLV = Global.GameData.Resistence;
            ATKBonus += (int)(ResistenceLV*(float)0.6);
        }else if(Resistence == "E"){
            ResistenceLV = Global.GameData.Resistence;
            ATKBonus += (int)(ResistenceLV*(float)0.5);
        }
        
        if(Strenght == "S"){
            StrenghtLV = Global.GameData.Strength;
            ATKBonus += (int)(StrenghtLV*(float)1);
        }else if(Strenght == "A"){
            StrenghtLV = Global.GameData.Strength;
            ATKBonus += (int)(StrenghtLV*(float)0.9);
        }else if(Strenght == "B"){
            StrenghtLV = Global.GameData.Strength;
            ATKBonus += (int)(StrenghtLV*(float)0.8);
        }else if(Strenght == "C"){
            StrenghtLV = Global.GameData.Strength;
            ATKBonus += (int)(StrenghtLV*(float)0.7);
        }else if(Strenght == "D"){
            StrenghtLV = Global.GameData.Strength;
            ATKBonus += (int)(StrenghtLV*(float)0.6);
        }else if(Strenght == "E"){
            StrenghtLV = Global.GameData.Strength;
            ATKBonus += (int)(StrenghtLV*(float)0.5);
        }
        
        if(Dexterity == "S"){
            DexterityLV = Global.GameData.Dexterity;
            ATKBonus += (int)(DexterityLV*(float)1);
        }else if(Dexterity == "A"){
            DexterityLV = Global.GameData.Dexterity;
            ATKBonus += (int)(DexterityLV*(float)0.9);
        }else if(Dexterity == "B"){
            DexterityLV = Global.GameData.Dexterity;
            ATKBonus += (int)(DexterityLV*(float)0.8);
        }else if(Dexterity == "C"){
            DexterityLV = Global.GameData.Dexterity;
            ATKBonus += (int)(DexterityLV*(float)0.7);
        }else if(Dexterity == "D"){
            DexterityLV = Global.GameData.Dexterity;
            ATKBonus += (int)(DexterityLV*(float)0.6);
        }else if(Dexterity == "E"){
            DexterityLV = Global.GameData.Dexterity;
            ATKBonus += (int)(DexterityLV*(float)0.5);
        }
        
        if(Alchemy == "S"){
            AlchemyLV = Global.GameData.Alchemy;
            ATKBonus += (int)(AlchemyLV*(float)1);
        }else if(Alchemy == "A"){
            AlchemyLV = Global.GameData.Alchemy;
            ATKBonus += (int)(AlchemyLV*(float)0.9);
        }else if(Alchemy == "B"){
            AlchemyLV = Global.GameData.Alchemy;
            ATKBonus += (int)(AlchemyLV*(float)0.8);
        }else if(Alchemy == "C"){
            AlchemyLV = Global.GameData.Alchemy;
            ATKBonus += (int)(AlchemyLV*(float)0.7);
        }else if(Alchemy == "D"){
            AlchemyLV = Global.GameData.Alchemy;
            ATKBonus += (int)(AlchemyLV*(float)0.6);
        }else if(Alchemy == "E"){
            AlchemyLV = Global.GameData.Alchemy;
            ATKBonus += (int)(AlchemyLV*(float)0.5);
        }

        // Returns 0 when every rank string is outside S to E, such as the empty defaults.
        return ATKBonus;
    }
    
  /// <summary>
  /// Runs each frame: first it clips the entry to the visible window, then, unless the help overlay
  /// is open, it handles selection, confirm input, the E marker and the description panel.
  /// </summary>
  public virtual  void Update (){

        // Only entries with a marked slot are toggled here; the others stay hidden by
        // CheckWeaponsType.
        if(WeaponNumberID != 0){
            // The entry is visible while DownLimit-0.02 <= y <= UpLimit+0.02. For example, with
            // UpLimit at 1.0, y 1.015 still shows and y 1.03 hides.
            if(!( transform.localPosition.y-0.02f > UpLimit.localPosition.y || 
                transform.localPosition.y+0.02f < DownLimit.localPosition.y )){

                Button.SetActive(true);

            }else{

                Button.SetActive(false);
            }
        }

        // While Help is active, selection handling, input, new-flag clearing and marker updates
        // are all paused.
        if(!ScrollView.Help.activeSelf){
            // This entry is the current selection; being selected is enough to clear its new flag.
            if(ID == ScrollView.IDCount){
                RemoveNew();
                
                // Keyboard confirm counts only when no joystick is connected; the joystick A
                // button counts either way.
                if(  (Input.GetKeyDown(Global.GameControl.Confirm) && !InputX.JoystickConnected) || Input.GetButtonDown(Global.GameControl.JoystickButtonA) ){

                    // Confirm toggles: pressing it on the equipped weapon unequips it, and on any
                    // other entry equips this one, which replaces the previous weapon through
                    // DisEquip.
                    if(Global.GameData.EquipID == EquipID && Global.GameData.WeaponNumberID == WeaponNumberID){
                        DisEquip();
                        ScrollView.EquipsDescription.SendMessage("CheckIfEquip", false);
                    }else{
                        Equip();
                        ScrollView.EquipsDescription.SendMessage("CheckIfEquip", true);
                    }
                    
                    ScrollView.EquipsDescription.GetComponent<EquipWeaponDescription>().ResetColor();
                    // DontRequireReceiver keeps SendMessage from logging an error when the
                    // grandparent has no CheckWeaponTypeEquipped handler.
                    transform.parent.parent.SendMessage("CheckWeaponTypeEquipped", SendMessageOptions.DontRequireReceiver);
                
                    ScrollView.MenuSoundEffect.SendMessage("PlayAudio", 8);

                }
            }

        	// Checked after the confirm handling, so the marker reflects a toggle in the same
        	// frame. Every entry updates because each compares itself with GameData.
        	if(EquipID == Global.GameData.EquipID && WeaponNumberID == Global.GameData.WeaponNumberID)
                E.SetActive(true);
            else
                E.SetActive(false);

            if(ID == ScrollView.IDCount && CheckOneTime == false){
                // Sends this entry's ranks, name, description, raw ATK, the rank-only bonus and
                // every stat, plus whether it is equipped. After this first send, later equip
                // changes reach the panel only through the CheckIfEquip message.
                ScrollView.EquipsDescription.GetComponent<EquipWeaponDescription>().EquipsDesciptionChange(Life, Stamina, Resistence, Strenght, Dexterity, Alchemy, Name, Description, ATK, CheckATKBonusByRank(),EnergyUsage,ParryAbsorption,CriticChance,CriticBonusDamage,StunChance,HPDrainChance,SPDrainChance,ENDrainChance,SpiritDrainChance,PierceChance,(float)ATKStability,SpecialSkill,SPUsage,E.activeSelf);
                CheckOneTime = true;
            }

            // Re-arms the one-time refresh for the next time this entry is selected.
            if(ID != ScrollView.IDCount)
                CheckOneTime = false;
        }
    }
    
   public virtual void Main (){}
}
