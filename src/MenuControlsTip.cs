/*
 * Control hint panel. On enable it fills its labels from the GameSystem table. On enable and every
 * frame it shows either the joypad or the keyboard group, depending on whether a joystick is
 * connected, and keeps itself anchored to the right edge.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuControlsTip : MonoBehaviour {
	private GlobalVar Global;
	private GameSystem GameSystem;
	private GameObject Keyboard;
	private GameObject Joypad;
	
	public Int32[] LabelsID;
	public GameObject[] Labels;
	public Boolean AllControls;

	public virtual void OnEnable (){
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		Keyboard = transform.Find("Keyboard").gameObject;
		Joypad = transform.Find("Joypad").gameObject;
		
		// Labels must hold at least as many entries as LabelsID; entry i gets table entry
		// LabelsID[i].
		for (int i = 0; i < LabelsID.Length; i++){
			Labels[i].GetComponent<TextMesh>().text = GameSystem.ControlTipLabels[LabelsID[i]];
		}
		
		CheckControls();
		ScreenAdapter.RightAnchor(transform, 0);
	}

	public virtual void CheckControls (){
		// With AllControls set, both groups keep whatever active state they already have.
		if(!AllControls){
			if(InputX.JoystickConnected){
				Joypad.SetActive(true);
				Keyboard.SetActive(false);
			}else{
				Keyboard.SetActive(true);
				Joypad.SetActive(false);
			}
		}
	}

	public virtual void Update (){
		CheckControls();
		ScreenAdapter.RightAnchor(transform, 0);
	}

	public void Main(){}
}
