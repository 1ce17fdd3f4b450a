/*
 * Highlights one confirm-use choice: while its ID equals IDCount of the parent ItemConfirmUse, it
 * shows its Light child and moves the sibling Cursor to its own y.
 */
using UnityEngine;

[System.Serializable]
public class ConfirmUseButton : MonoBehaviour{
	private GlobalVar Global;
	
	private GameSystem GameSystem;
	
	// Button ID
	public int ID;
	
	private ItemConfirmUse ConfirmUse;
	
	private GameObject ButtonLight;
	private Transform Cursor;
	
	virtual public void Start (){
		
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		
		ConfirmUse = transform.parent.GetComponent<ItemConfirmUse>();
		
		ButtonLight = transform.Find("Light").gameObject;
		Cursor = transform.parent.Find("Cursor");
		
		// IDs start at 1, so ID 1 shows ConfirmUseText[0].
		transform.Find("Text").GetComponent<TextMesh>().text = GameSystem.ConfirmUseText[ID - 1];
	}	
	
	virtual public void Update (){
		// Hightlight the selected button
		if(ID == ConfirmUse.IDCount){
			ButtonLight.SetActive(true);
			Vector3 cursorPos = Cursor.localPosition;
			cursorPos.y = transform.localPosition.y;
			Cursor.localPosition = cursorPos;
		}else{
			ButtonLight.SetActive(false);
		}
	}
	
}
