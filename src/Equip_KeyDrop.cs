/*
 * A key or weapon pickup that removes itself three seconds after it appears. When Obtain is
 * called, it records the item in the shared game data. Key IDs can also raise player stats, and
 * each equipment flag that is set unlocks that ID in the matching weapon list. When the items log
 * HUD is active, a "+name" entry is added with the matching icon. Update spins the attached light
 * transforms while the pickup exists.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Equip_KeyDrop : MonoBehaviour
{
	private GlobalVar Global;
	private GameSystem GameSystem;
	private GameObject ItemsLog;
	private ItemsLogSystem ItemsLogScript;
	private Sprite ItemImage;
	public int ID;
	public bool Key;
	public bool Equip;
	public Sprite EquipIcon;
	public Sprite KeyIcon;
	public bool Sword;
	public bool TwinAxe;
	public bool Hammer;
	public bool Spear;
	public bool Rapier;
	public bool Katana;
	public bool TwinBlade;
	public bool ScepterMace;
	public bool ArcaneBook;
	public bool TermoGuntlets;
	private string ItemText = "";
	public Color32 TextColor;
	public Transform[] Lights;
	public float[] LightSpeed;

	/// <summary>
	/// Start runs as a coroutine, so the drop lasts 3 s whether or not it is obtained.
	/// </summary>
	public virtual IEnumerator Start ()
	{
		yield return new WaitForSeconds(3);
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Obtain looks up its own references and so does not depend on Start. ID is 1-based into every
	/// list.
	/// </summary>
	public virtual void Obtain ()
	{
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		ItemsLog = Camera.main.transform.Find("HUD").Find("ItemsLogSystem").gameObject;
		ItemsLogScript = ItemsLog.GetComponent<ItemsLogSystem>();
		if(Key){
			ItemText = GameSystem.KeyNames[ID-1];
			// Key IDs 29, 30, 32 and 33 stack a count; every other key is stored as owned once, so
			// picking up a duplicate leaves it at 1.
			if(ID == 29 || ID == 30 || ID == 32 || ID == 33) Global.GameData.KeyQuantity[ID-1]+=1;
			else	Global.GameData.KeyQuantity[ID-1] = 1;
			switch (ID){
			case 29: 
				// Keys 29 and 30 raise the maximum and also refill the current HP or SP; key 31
				// raises max SP without a refill.
				Global.GameData.PlayerMaxHP += 50;
				Global.GameData.PlayerCurrHP = Global.GameData.PlayerMaxHP;
			break;	
			case 30: 
				Global.GameData.PlayerMaxSP+=5;		
				Global.GameData.PlayerCurrSP = Global.GameData.PlayerMaxSP;
			break;	
			case 31: 
				Global.GameData.PlayerMaxSP+=10;
			break;		
			case 32:			
				Global.GameData.PlayerATK+=12;
			break;	
			case 33:			
				Global.GameData.PlayerDmgAbsorb+=2;
			break;	
			case 34:			
				Global.GameData.PlayerFireDmgAbsorb+=10;
			break;	
		}			
		}
		if(Equip){
		// The flags are checked independently: with several set, each list is unlocked and
		// ItemText ends up as the last flagged weapon's name.
		if(Sword){
			Global.GameData.SwordList[ID-1] = true;
			ItemText = GameSystem.SwordName[ID-1];
		}
		if(TwinAxe){
			Global.GameData.TwinAxeList[ID-1] = true;
			ItemText = GameSystem.TwinAxeName[ID-1];
		}
		if(Hammer){
			Global.GameData.HammerList[ID-1] = true;
			ItemText = GameSystem.HammerName[ID-1];
		}
		if(Spear){
			Global.GameData.SpearList[ID-1] = true;
			ItemText = GameSystem.SpearName[ID-1];
		}
		if(Rapier){
			Global.GameData.RapierList[ID-1] = true;
			ItemText = GameSystem.RapierName[ID-1];
		}
		if(Katana){
			Global.GameData.KatanaList[ID-1] = true;
			ItemText = GameSystem.KatanaName[ID-1];
		}
		if(TwinBlade){
			Global.GameData.TwinBladeList[ID-1] = true;
			ItemText = GameSystem.TwinBladeName[ID-1];
		}
		if(ScepterMace){
			Global.GameData.ScepterMaceList[ID-1] = true;
			ItemText = GameSystem.ScepterMaceName[ID-1];
		}
		if(ArcaneBook){
			Global.GameData.ArcaneBookList[ID-1] = true;
			ItemText = GameSystem.ArcaneBookName[ID-1];
		}
		if(TermoGuntlets){
			Global.GameData.TermoGuntletsList[ID-1] = true;
			ItemText = GameSystem.TermoGuntletsName[ID-1];
		}}
		// A drop with both Key and Equip set logs two entries.
		if(ItemsLog.activeSelf && Equip){ItemsLogScript.AddItem(EquipIcon,"+"+ItemText,TextColor); ItemsLogScript.SpawnItemLog();}
		if(ItemsLog.activeSelf && Key){ItemsLogScript.AddItem(KeyIcon,"+"+ItemText,TextColor); ItemsLogScript.SpawnItemLog();}
	}
	
	public virtual void Update ()
	{
		// Each light turns about z at LightSpeed[t] degrees per second; LightSpeed needs at least
		// as many entries as Lights.
		for (int t = 0; t < Lights.Length; t += 1) {
			Lights[t].eulerAngles = new Vector3(Lights[t].eulerAngles.x,Lights[t].eulerAngles.y,Lights[t].eulerAngles.z+LightSpeed[t]*Time.deltaTime);
		}
	}
	
	public virtual void Main ()
	{
	}
}
