/*
 * Acts as one material entry in the feed list that raises the experience of an illusion. When
 * enabled, it records which illusion is selected in the illusion list. If the player owns the
 * material, it adds itself to the feed view's ActiveButtonArray and shows its name, count and
 * experience gain; otherwise its container stays hidden. On confirm while selected, it spends one
 * unit and passes the gain to the description panel's SetIllusionExp.
 */
using UnityEngine;

[System.Serializable]
public class IllusionFeedButton : MonoBehaviour{
		
		private GlobalVar Global;
		private GameSystem GameSystem;
		
		public GameObject Parent;
		private IllusionFeedScrollView ScrollView;
		
		public GameObject ScrollViewIllusion;
		private IllusionScrollView IllusionScrollView;
		
		private GameObject Button;
		private TextMesh Name;
		private SpriteRenderer Icon;
		private TextMesh Quantity;
		private TextMesh FeedValue;
		public int ID;
		public int ItemID;
		public Transform UpLimit;
		public Transform DownLimit;
		
		public int FeedEXPValue;
		
		public int IllusionID;
		
		public bool FeedActive;
		
		private bool EndQuantity;
		
	// Use this for initialization
	public virtual void OnEnable () {
		Global = (GlobalVar) GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		ScrollView = Parent.GetComponent<IllusionFeedScrollView>();
		IllusionScrollView = ScrollViewIllusion.GetComponent<IllusionScrollView>();

		
		Button = transform.Find("Container").gameObject;
		Name = Button.transform.Find("Name").GetComponent<TextMesh>();
		Icon = Button.transform.Find("Icon").GetComponent<SpriteRenderer>();
		Quantity = Button.transform.Find("NumItems").GetComponent<TextMesh>();
		FeedValue = Button.transform.Find("FeedValue").GetComponent<TextMesh>();
		
		FeedActive = true;
		
		// Read once per enable, so feeding targets whichever illusion was selected when this list
		// opened.
		IllusionID = IllusionScrollView.IDCount;
		
		if(Global.GameData.MaterialQuantity[ItemID-1] > 0){
			ScrollView.ActiveButtonArray.Add(gameObject);
		
			Name.text = GameSystem.MaterialNames[ItemID-1];
			
			Quantity.text = Global.GameData.MaterialQuantity[ItemID-1].ToString();
			FeedValue.text = GameSystem.IllusionLabels[5] + " + " + FeedEXPValue;
			
			// Material 33 shows a level gain instead of a fixed amount.
			if(ItemID == 33)
				FeedValue.text = "LV +";
		}else{
			Button.SetActive(false);
		}
		
		EndQuantity = false;

	}
	
	// Update is called once per frame
	public virtual void Update (){
		if(!Global.Pause){
			// EndQuantity keeps an entry that ran out during this visit under the scroll clipping,
			// while one that was empty at enable stays hidden.
			if(Global.GameData.MaterialQuantity[ItemID-1] > 0 || EndQuantity){
				if((transform.localPosition.y-0.02f > UpLimit.localPosition.y) || (transform.localPosition.y+0.02f < DownLimit.localPosition.y))
					Button.SetActive(false);
				else
					Button.SetActive(true);
			}
			
			if(ID == ScrollView.IDCount && !ScrollView.IllusionLevelUp.activeSelf){
				if(Input.GetKeyDown (Global.GameControl.Confirm) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonA)){
					// Feeding needs a unit in stock and an illusion level below 10; otherwise only
					// sound 0 plays.
					if(Global.GameData.MaterialQuantity[ItemID-1] > 0 && Global.GameData.IllusionLV[IllusionID-1] < 10){
						Global.GameData.MaterialQuantity[ItemID-1] = Global.GameData.MaterialQuantity[ItemID-1]-1;
						Quantity.text = Global.GameData.MaterialQuantity[ItemID-1].ToString();
						
						if(Global.GameData.MaterialQuantity[ItemID-1] == 0)
							EndQuantity = true;
						
						// Material 33 gives exactly the experience still missing for the next
						// level: 500 needed and 320 held gives 180.
						if(ItemID == 33)
							FeedEXPValue = Global.GameData.IllusionNextExp[IllusionID-1] - Global.GameData.IllusionExp[IllusionID-1];
						
						ScrollView.IllusionDescription.GetComponent<IllusionMenuDescription>().SetIllusionExp(IllusionID, FeedEXPValue);
						
						ScrollView.MenuSoundEffect.SendMessage("PlayAudio", 1);
					}else{
						ScrollView.MenuSoundEffect.SendMessage("PlayAudio", 0);
					}
					
				}
			}
		}
		


	}
}
