/*
 * One row of the options list. It takes its label from the options table by its 1-based ID. While
 * Options.IDCount equals its ID it lights up and pulls the cursor to its height. If flagged as the
 * audio or quality row, it rewrites its text every unpaused frame from the current settings, so it
 * follows changes made by Options.
 */
using System;
using UnityEngine;

[Serializable]
public class OptionButton : MonoBehaviour {
	private GlobalVar Global;
	private Options Options;
	private GameObject ButtonLight;
	
	public Int32 ID;
	public Transform Cursor;
	public Boolean AudioButton;
	public Boolean QualityButton;
	
	private int QualityIndex = 1;
	
	private TextMesh Text;

	public virtual void Start (){
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		Options = transform.parent.GetComponent<Options>();
		ButtonLight = transform.Find("Light").gameObject;
		Text = transform.Find("Text").GetComponent<TextMesh>();
		Text.text = Options.GameSystem.OptionsButton[ID - 1];
		CheckAudio();
		ChangeQuality();
	}

	public virtual void CheckAudio (){
		if(AudioButton){
			if(Global.GameSettings.Audio){
				// For example, with Audio on the row reads its table label followed by ": ON".
				Text.text = Options.GameSystem.OptionsButton[ID - 1] + ": ON";
			}else{
				Text.text = Options.GameSystem.OptionsButton[ID - 1] + ": OFF";
			}
		}
	}
	
	public virtual void ChangeQuality (){
		if(QualityButton){
			// The label is always table entry 4, whatever the ID, and the value comes from the
			// Quality table at the saved QualityIndex.
			Text.text = Options.GameSystem.OptionsButton[4] + ": " + Options.GameSystem.Quality[Global.GameSettings.QualityIndex];
		}
	}
	
	public virtual void Update (){
		if(!Global.Pause){
			if(ID == Options.IDCount){
				ButtonLight.SetActive(true);
				Cursor.localPosition = new Vector3(Cursor.localPosition.x, transform.localPosition.y, Cursor.localPosition.z);
			}else{
				ButtonLight.SetActive(false);
			}
			
			CheckAudio();
			ChangeQuality();
		}
	}

	public void Main(){}
}
