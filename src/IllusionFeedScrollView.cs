/*
 * Runs a vertical list menu of feed buttons with a highlight bar. When enabled, it waits one
 * frame, sorts the buttons in ActiveButtonArray by ItemID, numbers them and stacks them. Each
 * frame it then reads up and down input to move the highlight. The highlight moves until it
 * reaches UpLimit or DownLimit, and after that the whole list scrolls instead; running past either
 * end wraps to the other end. IDCount holds the selected 1-based position and is shown as
 * "IDCount/AllButtons", and OnDisable undoes the scroll and clears the list and counters so the
 * next enable starts fresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class IllusionFeedScrollView : MonoBehaviour
{
	private GlobalVar Global;
	private Transform SelectLight;
	private GameSystem GameSystem;
	private GameObject Player;
	private Animator PlayerAnimator;
	private PlayerControl PlayerControl;
	public List<GameObject> ActiveButtonArray = new List<GameObject>();
	public GameObject MenuSoundEffect;
	public GameObject IllusionDescription;
	public GameObject IllusionLevelUp;
	private Inventory InventoryScript;
	public int AllButtons;
	/// <summary>
	/// Number of rows that fit between the limits; the rows beyond it set how far the list shifts
	/// when jumping to an end.
	/// </summary>
	public int VisibleButton = 7;
	/// <summary>
	/// 1-based index of the highlighted button, kept between 1 and AllButtons by Controls.
	/// </summary>
	public int IDCount = 1;
	private int MoveH;
	private int MoveV;
	private bool Pressed;
	private float Count;
	public float StartPosY;
	/// <summary>
	/// First used as a running offset while FillScrollView stacks buttons, then as the fixed 1.2
	/// step that every move uses.
	/// </summary>
	public float DistanceY;
	private TextMesh ButtonCount;
	private Transform UpArrow;
	private Transform DownArrow;

	void  Start ()
	{
		Global = (GlobalVar) GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		GameSystem = GameObject.Find("GameSystem").GetComponent<GameSystem>();
		SelectLight = transform.Find("SelectLight");
		Player = GameObject.Find("Player");
		PlayerAnimator = Player.GetComponent<Animator>();
		PlayerControl = Player.GetComponent<PlayerControl>();
		InventoryScript = transform.parent.parent.GetComponent<Inventory>();
		ButtonCount = transform.Find("ButtonCount").GetComponent<TextMesh>();
		UpArrow = transform.Find("ArrowUp");
		DownArrow = transform.Find("ArrowDown");
	}

	void  OnEnable (){
		StartCoroutine(Inizialize());
	}

	void  OnDisable (){
		// Moves every button down by the overflow height; for example, 10 buttons with 7 visible
		// and a step of 1.2 give 3.6. This must run before DistanceY is cleared below.
		if(AllButtons > VisibleButton){
			for(int i = 0; i < ActiveButtonArray.Count; i++){
				Vector3 pos = ActiveButtonArray[i].transform.localPosition;
				pos.y -= DistanceY*(AllButtons-VisibleButton);
				ActiveButtonArray[i].transform.localPosition = pos;
			}
		}
		DistanceY = 0;
		ActiveButtonArray.Clear();
		AllButtons = 0;
		IDCount = 1;
		Vector3 lightPos = SelectLight.localPosition;
		lightPos.y = StartPosY;
		SelectLight.localPosition = lightPos;
		SelectLight.gameObject.SetActive(false);
	}

	IEnumerator Inizialize ()
	{
		ScreenAdapter.LeftAnchor(transform,3.5f);
		// The list is read only after this frame ends, so buttons added to ActiveButtonArray
		// earlier in the same frame are counted.
		yield return new WaitForEndOfFrame();
		AllButtons = ActiveButtonArray.Count;
		if(AllButtons > 0){
			SelectLight.gameObject.SetActive(true);
			FillScrollView();
		}else{
			SelectLight.gameObject.SetActive(false);
		}
		// An empty list shows "0/0" rather than "1/0".
		if(AllButtons>0)ButtonCount.text = IDCount+"/"+AllButtons; else ButtonCount.text = "0"+"/"+AllButtons;
	}

	void  FillScrollView (){
		// Sorting by ItemID fixes both the display order and the IDs assigned below.
		ActiveButtonArray.Sort(SortMethod);
		for(int i = 0; i < ActiveButtonArray.Count; i++){
			ActiveButtonArray[i].GetComponent<IllusionFeedButton>().ID = i + 1;
			Vector3 pos = ActiveButtonArray[i].transform.localPosition;
			// Each button sits one step below the previous one: with DistanceY starting at 0, rows
			// land at StartPosY, StartPosY-1.2, StartPosY-2.4 and so on.
			pos.y = StartPosY - DistanceY;
			ActiveButtonArray[i].transform.localPosition = pos;
			DistanceY += 1.2f;
		}
		// From here on, DistanceY is the one-row step.
		DistanceY = 1.2f;
	}

	int SortMethod ( GameObject A ,  GameObject B ){
		return A.GetComponent<IllusionFeedButton>().ItemID.CompareTo(B.GetComponent<IllusionFeedButton>().ItemID);
	}

	IEnumerator MoveAllButton ( int Index ){
		yield return new WaitForEndOfFrame();
		// Index 1 moves the selection down: the light steps down until it reaches DownLimit, and
		// after that the buttons shift up a row instead, so the light stays in place.
		if(Index == 1){
			if(!(SelectLight.localPosition.y <= transform.Find("DownLimit").localPosition.y)){
				Vector3 lightPos = SelectLight.localPosition;
				lightPos.y -= DistanceY;
				SelectLight.localPosition = lightPos;
			}else{
				for(int i = 0; i < ActiveButtonArray.Count; i++){
					if(Index == 1){
						Vector3 pos = ActiveButtonArray[i].transform.localPosition;
						pos.y += DistanceY;
						ActiveButtonArray[i].transform.localPosition = pos;
					}
				}
			}
		}
		// Index -1 mirrors this at UpLimit, stepping the light up or shifting the buttons down.
		if(Index == -1){
			if(!(SelectLight.localPosition.y >= transform.Find("UpLimit").localPosition.y)){
				Vector3 lightPos = SelectLight.localPosition;
				lightPos.y += DistanceY;
				SelectLight.localPosition = lightPos;
			}else{
				for(int i = 0; i < ActiveButtonArray.Count; i++){
					Vector3 pos = ActiveButtonArray[i].transform.localPosition;
					pos.y -= DistanceY;
					ActiveButtonArray[i].transform.localPosition = pos;
				}
			}
		}
		ButtonCount.text = IDCount+"/"+AllButtons;
	}

	IEnumerator MoveEndTop ( int Index ){
	    yield return new WaitForEndOfFrame();
		// Index 1 jumps to the last button. If the list overflows, it is scrolled fully up and the
		// light is parked on DownLimit; otherwise the light moves onto the last button's row.
		if(Index == 1){
			if(AllButtons > VisibleButton){
				Vector3 lightPos = SelectLight.localPosition;
				lightPos.y = transform.Find("DownLimit").localPosition.y;
				SelectLight.localPosition = lightPos;
				for(int i = 0; i < ActiveButtonArray.Count; i++){
					Vector3 pos = ActiveButtonArray[i].transform.localPosition;
					pos.y += DistanceY*(AllButtons-VisibleButton);
					ActiveButtonArray[i].transform.localPosition = pos;
				}
				IDCount = AllButtons;
			}else{
				if(ActiveButtonArray.Count > 0){
					Vector3 lightPos = SelectLight.localPosition;
					lightPos.y = ActiveButtonArray[AllButtons-1].transform.localPosition.y;
					SelectLight.localPosition = lightPos;
					IDCount = AllButtons;
				}
			}
		}
		// Controls calls this only from the last entry, where an overflowing list is scrolled
		// fully up, so shifting down by the overflow restores the starting layout.
		if(Index == -1){
			Vector3 topPos = SelectLight.localPosition;
			topPos.y = transform.Find("UpLimit").localPosition.y;
			SelectLight.localPosition = topPos;
			IDCount = 1;
			if(AllButtons > VisibleButton){
				for(int i = 0; i < ActiveButtonArray.Count; i++){
					Vector3 pos = ActiveButtonArray[i].transform.localPosition;
					pos.y -= DistanceY*(AllButtons-VisibleButton);
					ActiveButtonArray[i].transform.localPosition = pos;
				}
			}
		}
		ButtonCount.text = IDCount+"/"+AllButtons;
	}

	void Controls (){
		// All list input is ignored while the level-up popup is open.
		if(!IllusionLevelUp.activeSelf){
			// Keyboard keys count only when no joystick is connected, and the stick or D-pad axis
			// counts past half travel. MoveV returns to 0 only when every source for the current
			// device is idle.
			if(Input.GetKey(Global.GameControl.Up) && !InputX.JoystickConnected || Input.GetAxis("Vertical") > 0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) > 0.5f || Input.GetButton(Global.GameControl.JoystickDPadUp))MoveV = 1;
			if(Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected || Input.GetAxis("Vertical") < -0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) < -0.5f || Input.GetButton(Global.GameControl.JoystickDPadDown))MoveV = -1;
			if(!Input.GetKey(Global.GameControl.Up) && !Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected)MoveV = 0;
			if(InputX.JoystickConnected && Input.GetAxisRaw("Vertical")==0 && Input.GetAxis(Global.GameControl.JoystickDPadY)==0 && !Input.GetButton(Global.GameControl.JoystickDPadUp) && !Input.GetButton(Global.GameControl.JoystickDPadDown) )MoveV = 0;

			/* Move Down > */
			if(MoveV < 0){
				// Pressing down on the last button wraps to the top.
				if(!Pressed && AllButtons > 0){
					if(IDCount < AllButtons){
						IDCount += 1;
						StartCoroutine(MoveAllButton(1));
						StartCoroutine(ArrowsBehaviour(-1));
					}else{
						StartCoroutine(MoveEndTop(-1));
					}
					MenuSoundEffect.SendMessage("PlayAudio",2);
					Pressed = true;
				}
				// While a direction is held, Pressed is cleared every 0.18 seconds, so the move
				// repeats at that rate.
				Count += Time.deltaTime;
				if(Count >= 0.18f){
					Pressed = false;
					Count = 0;
				}
			}

			/* Move Up > */
			if(MoveV > 0){
				if(AllButtons > 0){
					if(!Pressed){
						if(IDCount > 1){
							IDCount -= 1;
							StartCoroutine(MoveAllButton(-1));
							StartCoroutine(ArrowsBehaviour(1));
						}else{
							// Pressing up on the first button wraps to the bottom.
							StartCoroutine(MoveEndTop(1));
						}
						MenuSoundEffect.SendMessage("PlayAudio",2);
						Pressed = true;
					}
					Count += Time.deltaTime;
					if(Count >= 0.18f){
						Pressed = false;
						Count = 0;
					}
				}
			}
			// Releasing the direction clears the repeat timer, so the next press acts at once.
			if(MoveV == 0){
				Pressed = false;
				Count = 0;
			}
		}
	}

	/// <summary>
	/// Index 1 pulses the up arrow and -1 pulses the down arrow to 1.1 scale for 0.15 seconds.
	/// </summary>
	IEnumerator ArrowsBehaviour ( int Index ){
		if(Index == 1){
			UpArrow.localScale = new Vector2(1.1f,1.1f);
			yield return new WaitForSeconds(0.15f);
			UpArrow.localScale = new Vector2(1f,1f);
		}
		if(Index == -1){
			DownArrow.localScale = new Vector2(1.1f,1.1f);
			yield return new WaitForSeconds(0.15f);
			DownArrow.localScale = new Vector2(1f,1f);
		}
	}

	void  Update (){Controls();}
	void  Main (){}
}
