/*
 * One entry of a menu list. At start it looks up its label by its 1-based ID. Each unpaused frame
 * it shows its container and pulls the shared cursor to its height, but only while the parent
 * menu's IDCount equals its ID.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuButton : MonoBehaviour {
	private GlobalVar Global;
	private GameMenu Menu;
	private GameObject Container;
	
	public Int32 ID;
	public Transform Cursor;
	private GameSystem GameSystem;
	private TextMesh Name;
	
	public virtual void Start (){
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		// The GameMenu sits two levels up in the hierarchy.
		Menu = transform.parent.parent.GetComponent<GameMenu>();
		Container = transform.Find("Container").gameObject;
		Name = transform.Find("Container/Name").GetComponent<TextMesh>();
		Name.text = GameSystem.GameMenuButtonName[ID - 1];
	}
	
	public virtual void Update (){
		// While paused nothing changes, so the highlight freezes where it was.
		if(!Global.Pause){
			if(ID == Menu.IDCount){
				Container.SetActive(true);
				Cursor.localPosition = new Vector3(Cursor.localPosition.x, transform.localPosition.y, Cursor.localPosition.z);
			}else{
				Container.SetActive(false);
			}
		}
	}

	public void Main(){}
}
