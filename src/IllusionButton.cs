/*
 * Acts as one entry in the illusion list of an IllusionScrollView. On enable it adds itself to the
 * view's ActiveButtonArray. If the player holds at least one of its key item, it loads its name,
 * growth type and five skill texts from GameSystem at EquipID - 1; otherwise Locked shows a
 * placeholder. Each frame Update hides the entry outside the view's limits. While the view's Help
 * is closed, the entry matching the view's IDCount pushes its details to the shared description
 * panel, equips on confirm, or switches to the feed list.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class IllusionButton : MonoBehaviour{
		
		private GlobalVar Global;
		private GameSystem GameSystem;
		
		public GameObject Parent;
		public GameObject FeedScrollView;
		private IllusionScrollView ScrollView;
		
		private GameObject Button;
		
		public int IllusionKeyID;
		public int EquipID;
		
		public int ID;
		public Transform UpLimit;
		public Transform DownLimit;
		
		private bool Unlock = false;
		
		public RuntimeAnimatorController Animation;
		private string Name;
		public int DMGSecond;
		public int DMGLink;
		private string GrowthType;
		
		private string Skill1Name;
		private string Skill1Desc;
		
		private string Skill2Name;
		private string Skill2Desc;
		
		private string Skill3Name;
		private string Skill3Desc;
		
		private string Skill4Name;
		private string Skill4Desc;
		
		private string Skill5Name;
		private string Skill5Desc;

		private TextMesh NameTxt;
		private SpriteRenderer Icon;
		private bool CheckOneTime;
		
		private GameObject New;
		private GameObject LockedItem;
		
		private GameObject E;
		
	// Use this for initialization
	public virtual void OnEnable(){
	
		Global = (GlobalVar) GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		ScrollView = Parent.GetComponent<IllusionScrollView>();
		
		Button = transform.Find("Container").gameObject;
		Icon = Button.transform.Find("Icon").GetComponent<SpriteRenderer>();
		NameTxt = Button.transform.Find("Name").GetComponent<TextMesh>();
		LockedItem = ScrollView.IllusionDescription.transform.Find("LockedItem").gameObject;
		
		E = Button.transform.Find("E").gameObject;
		
		CheckOneTime = false;
		
		ScrollView.ActiveButtonArray.Add(gameObject);
		
		
		// KeyQuantity is indexed by IllusionKeyID - 1 and the illusion tables by EquipID - 1, so
		// both IDs start at 1.
		if(Global.GameData.KeyQuantity[IllusionKeyID-1] > 0){
			NameTxt.text = GameSystem.IllusionName[EquipID-1];
			Icon.sprite = GameSystem.KeyIcon[IllusionKeyID-1];
			Icon.color = new Color32(255,255,255,255);
		
			Name = GameSystem.IllusionName[EquipID-1];
			GrowthType = GameSystem.IllusionGrowthType[EquipID-1];
			
			Skill1Name = GameSystem.IllusionSkill1Name[EquipID-1];
			Skill1Desc = GameSystem.IllusionSkill1Desc[EquipID-1];
			
			Skill2Name = GameSystem.IllusionSkill2Name[EquipID-1];
			Skill2Desc = GameSystem.IllusionSkill2Desc[EquipID-1];
			
			Skill3Name = GameSystem.IllusionSkill3Name[EquipID-1];
			Skill3Desc = GameSystem.IllusionSkill3Desc[EquipID-1];
			
			Skill4Name = GameSystem.IllusionSkill4Name[EquipID-1];
			Skill4Desc = GameSystem.IllusionSkill4Desc[EquipID-1];
			
			Skill5Name = GameSystem.IllusionSkill5Name[EquipID-1];
			Skill5Desc = GameSystem.IllusionSkill5Desc[EquipID-1];
			
			Unlock = true;
		}else{
			StartCoroutine(Locked());
		}
	}
	
	public virtual IEnumerator Locked(){
		// Resumes after the frame has rendered, then turns the icon translucent black and names
		// the required key in the shared LockedItem panel.
		yield return new WaitForEndOfFrame();
		NameTxt.text = "? ? ?";
		Icon.sprite = GameSystem.KeyIcon[IllusionKeyID-1];
		Icon.color = new Color32(0,0,0,100);
		LockedItem.SetActive(true);
		LockedItem.GetComponent<LockedItem>().SetRequiredKeyItem(GameSystem.Required + ": " + GameSystem.KeyNames[IllusionKeyID-1]);
	}
	
	public virtual void RemoveNew(){
		New.SetActive(false);
	}
	
	public virtual void Equip(){
		// HP is read by ID - 1, while the equipped illusion is recorded by EquipID.
		Global.GameData.IllusionActiveHP = Global.GameData.IllusionMaxHP[ID-1];
		Global.GameData.IllusionActiveDMG = DMGSecond;
		Global.GameData.IllusionActiveDMGLink = DMGLink;
		
		Global.GameData.IllusionEquipID = EquipID;
	}
	
	// Update is called once per frame
	public virtual void Update (){
		// Hidden once it passes a limit by more than 0.02: with UpLimit at 1.0, a y of 1.03 hides
		// it while 1.015 stays shown.
		if((transform.localPosition.y-0.02f > UpLimit.localPosition.y) || (transform.localPosition.y+0.02f < DownLimit.localPosition.y))
			Button.SetActive(false);
		else
			Button.SetActive(true);
			
		if(!ScrollView.Help.activeSelf){
			if(Unlock){
				if(ID == ScrollView.IDCount){
					if((Input.GetKeyDown (Global.GameControl.Confirm) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonA))){
						Equip();
						ScrollView.IllusionDescription.GetComponent<IllusionMenuDescription>().SetDescription(ID, Animation, Name, DMGSecond.ToString(), DMGLink.ToString(), GrowthType, Skill1Name, Skill1Desc, Skill2Name, Skill2Desc, Skill3Name, Skill3Desc, Skill4Name, Skill4Desc, Skill5Name, Skill5Desc);
						ScrollView.MenuSoundEffect.SendMessage("PlayAudio", 8);
					}
					
					// IllusionFeedButton reads the selected illusion from
					// IllusionScrollView.IDCount when it is enabled, so this selection is the one
					// the feed list will work on.
					if((Input.GetKeyDown(Global.GameControl.Other) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonY))){
						FeedScrollView.SetActive(true);
						Parent.SetActive(false);
						ScrollView.MenuSoundEffect.SendMessage("PlayAudio", 1);
					}
				}
				
				// The E marker follows the equipped ID every frame, so equipping here clears it on
				// the entry that was equipped before.
				if(EquipID == Global.GameData.IllusionEquipID)
					E.SetActive(true);
				else
					E.SetActive(false);
				
				// CheckOneTime limits the description refresh to the first frame this entry is
				// selected; it resets once the selection moves away.
				if(ID == ScrollView.IDCount && !CheckOneTime){
					LockedItem.SetActive(false);
					ScrollView.IllusionDescription.GetComponent<IllusionMenuDescription>().SetDescription(ID, Animation, Name, DMGSecond.ToString(), DMGLink.ToString(), GrowthType, Skill1Name, Skill1Desc, Skill2Name, Skill2Desc, Skill3Name, Skill3Desc, Skill4Name, Skill4Desc, Skill5Name, Skill5Desc);
					
					CheckOneTime = true;
				}
			}else{
				// LockedItem comes from the scroll view's description panel, so a locked entry
				// shows it when selected and an unlocked entry hides it again.
				if(ID == ScrollView.IDCount && !CheckOneTime){
					LockedItem.SetActive(true);
					LockedItem.GetComponent<LockedItem>().SetRequiredKeyItem(GameSystem.Required + ": " + GameSystem.KeyNames[IllusionKeyID-1]);
					
					CheckOneTime = true;
				}
			}
				
			if(ID != ScrollView.IDCount){
				CheckOneTime = false;
			}
		}

	}
}
