/*
 * Highlights one bonfire menu entry: while its ID matches the IDCount of the BonfireMenu two
 * levels up, it turns on its Light child and moves the shared Cursor to its own height.
 */
using UnityEngine;

[System.Serializable]
public class BonfireButton : MonoBehaviour{
	private GlobalVar Global;
	
	private GameSystem GameSystem;
	
	// Button ID
	public int ID;

	private BonfireMenu Menu;
	
	private GameObject ButtonLight;
	private Transform Cursor;
	
	virtual public void Start (){
		
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		
		Menu = transform.parent.parent.GetComponent<BonfireMenu>();
		
		ButtonLight = transform.Find("Light").gameObject;
		Cursor = transform.parent.Find("Cursor");
		
		// IDs start at 1, so ID 1 reads BonfireButtonsName[0].
		transform.Find("Name").GetComponent<TextMesh>().text = GameSystem.BonfireButtonsName[ID - 1];
	}	
	
	virtual public void Update (){
		// Hightlight the selected button
		if(ID == Menu.IDCount){
			ButtonLight.SetActive(true);
			Vector3 cursorPos = Cursor.localPosition;
			cursorPos.y = transform.localPosition.y;
			Cursor.localPosition = cursorPos;
		}else{
			ButtonLight.SetActive(false);
		}
	}
	
}
