/*
 * One entry in the resolution list. ScreenResolution calls SetButton to give it an ID and a
 * resolution and to fetch its references, so SetButton must run before Update. While selected the
 * entry lights up and moves the shared cursor to its height. On confirm it either applies its
 * resolution or toggles fullscreen. Every frame the toggle entry's label is refreshed.
 */
using System;
using UnityEngine;

[Serializable]
public class ResolutionButton : MonoBehaviour {
	private GlobalVar Global;
	private GameObject Button;
	private GameObject ButtonLight;
	private TextMesh Text;
	private ScreenResolution ScreenResolution;
	private Transform Cursor;
	
	public Int32 ID;
	private Resolution Res;
	public Boolean FullScreen;

	public virtual void Start (){}
	
	/// <summary>
	/// Start is empty; all lookups happen here instead.
	/// </summary>
	public virtual void SetButton (int ButtonID, Resolution BottonRes){
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		ButtonLight = transform.Find("Light").gameObject;
		Text = transform.Find("Text").GetComponent<TextMesh>();
		ScreenResolution = transform.parent.GetComponent<ScreenResolution>();
		Cursor = transform.parent.Find("Cursor");
		ID = ButtonID;
		Res = BottonRes;
		// The fullscreen entry shows the mode it would switch to: the windowed label while
		// fullscreen, the fullscreen label while windowed.
		if(!FullScreen){
			Text.text = Res.width.ToString() + " x " + Res.height.ToString();
		}else{
			if(Screen.fullScreen){
				Text.text = ScreenResolution.GameSystem.Windowed;
			}else{
				Text.text = ScreenResolution.GameSystem.Fullscreen;
			}	
		}
	}
	
	public virtual void SetText (){
		if(FullScreen){		
			if(Screen.fullScreen){
				Text.text = ScreenResolution.GameSystem.Windowed;
			}else{
				Text.text = ScreenResolution.GameSystem.Fullscreen;
			}
		}		
	}
	
	public virtual void Update (){
		// IDCount belongs to the parent ScreenResolution, which moves it from input.
		if(ID == ScreenResolution.IDCount){
			if(Input.GetKeyDown(Global.GameControl.Confirm) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonA)){
				if(!FullScreen){
					// The resolution changes while keeping the current fullscreen flag, and the
					// parent's title is then rebuilt from the Screen values.
					Screen.SetResolution(Res.width, Res.height, Screen.fullScreen);
					ScreenResolution.SetTitle(Screen.width, Screen.height, Screen.fullScreen);
				}else{
					// The label for this toggle is refreshed through SetText at the end of Update.
					Screen.fullScreen = !Screen.fullScreen;
				}
				ScreenResolution.MenuSoundEffect.SendMessage("PlayAudio", 1);
			}
			
			Cursor.localPosition = new Vector3(Cursor.localPosition.x, transform.localPosition.y, Cursor.localPosition.z);
			ButtonLight.SetActive(true);
		}else{
			ButtonLight.SetActive(false);
		}
		SetText();
	}

	public void Main(){}
}
