/*
 * Fills a two-column help panel: SetAllText picks name and description lists from GameSystem by
 * the Equip, Status or Illusion flags and writes them into the TextMesh children of Names and
 * Descriptions, pairing child i with entry i. Enabling the panel swaps the two TipControls, and
 * Close swaps them back.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Help : MonoBehaviour{

		public GameObject[] TipControls;
		
		public bool Equip = false;
		public bool Status = false;
		public bool Illusion = false;
		
		public GameObject MenuSoundEffect;
		
		private GlobalVar Global;
		private GameSystem GameSystem;
		
		private Transform Names;
		private Transform Descriptions;
		
		private List<string> NamesList = new List<string>();
		private List<string> DescriptionsList = new List<string>();

	// Use this for initialization
	public virtual void  Start (){
		Global = (GlobalVar) GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		
		Names = transform.Find("Names");
		Descriptions = transform.Find("Descriptions");
		
		SetAllText();
	}
	
	public virtual void OnEnable(){
		TipControls[0].SetActive(false);
		TipControls[1].SetActive(true);
	}
	
	public virtual void SetAllText(){
	
		if(Equip){
			NamesList = GameSystem.WeaponsStatus;
			DescriptionsList = GameSystem.WeaponsStatusHelp;
		}
		
		if(Status){
			DescriptionsList = GameSystem.StatusHelp;
			
			// Names come from StatusLabels 12 through 25, fourteen entries.
			for(int i = 0; i < 14; i++){
				NamesList.Add(GameSystem.StatusLabels[12+i]);
			}
		}
		
		if(Illusion){
			DescriptionsList = GameSystem.IllusionHelp;
			
			// Only i from 1 to 4 passes, so four names are taken from IllusionLabels[1..4].
			for(int i = 0; i < 6; i++){
				if(i >= 1 && i <=4)
					NamesList.Add(GameSystem.IllusionLabels[i]);
			}
		}
		
		// Both lists need at least Names.childCount entries, and Descriptions needs as many
		// children as Names.
		for(int i = 0; i < Names.childCount; i++){

			Names.GetChild(i).GetComponent<TextMesh>().text = NamesList[i];
			Descriptions.GetChild(i).GetComponent<TextMesh>().text = DescriptionsList[i];
			
		}
	}
	
	public virtual void Close(){
		TipControls[1].SetActive(false);
		TipControls[0].SetActive(true);
		gameObject.SetActive(false);
	}
	
	public virtual void Update() {
		
		if ((Input.GetKeyDown(Global.GameControl.Back) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonB))){
			MenuSoundEffect.SendMessage("PlayAudio", 6);
			Close();
		}
	}
	
}
