/*
 * Drives the illusion menu under the bonfire menu, handling the back and help inputs and choosing
 * which panel the back input closes.
 */
using UnityEngine;

[System.Serializable]
public class IllusionMenu : MonoBehaviour
{
	private GlobalVar Global;
	private BonfireMenu BonfireMenu;
	public GameObject MenuSoundEffect;
	public GameObject FeedScrollView;
	public GameObject IllusionScrollView;
	public GameObject IllusionLevelUp;
	public GameObject Help;

	void  OnEnable (){
		Global = (GlobalVar) GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		BonfireMenu = transform.parent.GetComponent<BonfireMenu>();
		ScreenAdapter.LeftAnchor(transform.Find("Icons"),1.42f);
	}

	void  Update (){
		// Back does nothing while the level-up or help panel is open. From the feed view it
		// returns to the illusion list; otherwise it closes this menu and hands control back to
		// the bonfire main menu.
		if(Input.GetKeyDown(Global.GameControl.Back) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonB)){
			if(!IllusionLevelUp.activeSelf && !Help.activeSelf){
				if(!FeedScrollView.activeSelf){
					BonfireMenu.MainMenu = true;
					gameObject.SetActive(false);
				}else{
					FeedScrollView.SetActive(false);
					IllusionScrollView.SetActive(true);
				}
				MenuSoundEffect.SendMessage("PlayAudio",6);
			}
		}
		// Help opens only when no sub-panel is showing.
		if(!Help.activeSelf && !IllusionLevelUp.activeSelf && !FeedScrollView.activeSelf){
			if(Input.GetKeyDown(Global.GameControl.Help) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonX)){
				Help.SetActive(true);
				MenuSoundEffect.SendMessage("PlayAudio",5);
			}
		}
	}

	void  Main (){}
}
