/*
 * Lays out a sorted list of alchemy buttons as a vertical scroll window and moves a highlight
 * light through it with up/down input. Enabling runs Inizialize, which waits until the end of the
 * frame and then sorts the buttons and stacks them 1.2 units apart. It also shows an
 * "IDCount/AllButtons" counter. Each frame Controls turns held input into single steps
 * (MoveAllButton) or wrap-around jumps (MoveEndTop), and these share IDCount, DistanceY and the
 * button positions. Disabling undoes the scroll offset, empties the list and puts the light back
 * at StartPosY.
 */
using UnityEngine;

[System.Serializable]
public class AlchemyScrollView : MonoBehaviour{
	
	private GlobalVar Global;
	
	//Objects
	private Transform SelectLight;
	// Target 
	public GameObject MenuSoundEffect;
	public GameObject AlchemyDescription;	
	public System.Collections.Generic.List<GameObject> ActiveButtonArray = new System.Collections.Generic.List<GameObject>();
	
	// Alchemy Elements
	public GameObject AlchemyItemShow;
	
	public int AllButtons;
	
	/// <summary>
	/// Rows that fit in the window; only lists longer than this are shifted as a block, by one
	/// spacing per extra row.
	/// </summary>
	public int VisibleButton = 7;
	
	public int IDCount = 1;
	
	private int MoveV;
	
	/// <summary>
	/// Pressed and Count together allow one step per press, then another every 0.18 s while the
	/// input is held.
	/// </summary>
	private bool Pressed;
	
	private float Count;
	
	//Just to be testable these values
	public float StartPosY;
	/// <summary>
	/// Serves as a running offset while FillScrollView stacks buttons, then stays at 1.2 as the row
	/// spacing for every later move; OnDisable sets it back to 0 so the next layout starts at
	/// StartPosY.
	/// </summary>
	public float DistanceY;
	
	//UI Objects
	private Transform UpArrow;
	private Transform DownArrow;
	private TextMesh ButtonCount;
	
	virtual public void Start (){
		
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		
		SelectLight = transform.Find("SelectLight");
		
		UpArrow = transform.Find("ArrowUp");
		DownArrow = transform.Find("ArrowDown");
		ButtonCount = transform.Find("ButtonCount").GetComponent<TextMesh>();
	}
	
	virtual public void OnEnable (){
		StartCoroutine(Inizialize());
	}
	
	virtual public void OnDisable (){
	
		if(AllButtons > VisibleButton){
			for(int i = 0; i < ActiveButtonArray.Count; i++){
				Vector3 buttonPos = ActiveButtonArray[i].transform.localPosition;
				// Lowers every button by one spacing per row beyond VisibleButton, e.g. 10
				// buttons, 7 visible, spacing 1.2 gives 3.6, the same amount MoveEndTop(1) raises
				// them by.
				buttonPos.y = buttonPos.y - (DistanceY*(AllButtons - VisibleButton));
				ActiveButtonArray[i].transform.localPosition = buttonPos;
			}
		}	
		
		ActiveButtonArray.Clear();
		
		IDCount = 1;
		DistanceY = 0;
		
		Vector3 lightPos = SelectLight.localPosition;
		lightPos.y =  StartPosY;
		SelectLight.localPosition = lightPos;
		SelectLight.gameObject.SetActive(false);
	}
	
	virtual public System.Collections.IEnumerator  Inizialize (){
		ScreenAdapter.LeftAnchor(transform,3.5f);
		// Layout and counting happen at the end of the frame, so they use whatever
		// ActiveButtonArray holds at that point.
		yield return new WaitForEndOfFrame();
		
		FillScrollView();
		AllButtons = ActiveButtonArray.Count;
		
		if(AllButtons>0){
			SelectLight.gameObject.SetActive(true);
		}else{
			SelectLight.gameObject.SetActive(false);
		}

		ButtonCount.text = IDCount.ToString()+"/"+AllButtons.ToString();
	}

	/// <summary>
	/// Index 1 moves the selection one row down and -1 one row up. The light moves until it reaches
	/// DownLimit or UpLimit; after that the whole list shifts the opposite way by one spacing, so
	/// the light stays where it is. Callers change IDCount before starting this.
	/// </summary>
	virtual public System.Collections.IEnumerator  MoveAllButton (int Index){
		yield return new WaitForEndOfFrame();
	
	//Up
		if(Index == 1 ){
			if(SelectLight.localPosition.y > transform.Find("DownLimit").localPosition.y){
				Vector3 lightPos = SelectLight.localPosition;
				lightPos.y = lightPos.y - DistanceY;
				SelectLight.localPosition = lightPos;
			}else{
				for (var i = 0; i < ActiveButtonArray.Count; i++){
					if(Index == 1){
						Vector3 buttonPos = ActiveButtonArray[i].transform.localPosition;
						buttonPos.y = buttonPos.y + DistanceY;
						ActiveButtonArray[i].transform.localPosition = buttonPos;
					}
				}
			}
		}
	//Down
		if(Index == -1 ) {
			if(SelectLight.localPosition.y < transform.Find("UpLimit").localPosition.y){
				Vector3 lightPos = SelectLight.localPosition;
				lightPos.y = lightPos.y + DistanceY;
				SelectLight.localPosition = lightPos;
			}else{
				for (var j = 0; j < ActiveButtonArray.Count; j++){
					Vector3 buttonPos = ActiveButtonArray[j].transform.localPosition;
					buttonPos.y = buttonPos.y - DistanceY;
					ActiveButtonArray[j].transform.localPosition = buttonPos;
				}
			}
		}
		
		ButtonCount.text = IDCount.ToString()+"/"+AllButtons.ToString();
		
	}
	
	virtual public System.Collections.IEnumerator  MoveEndTop (int Index){
		yield return new WaitForEndOfFrame();
		
		//Touch the bottom
		if(Index == 1 ){
		
			// A scrolling list puts the light on DownLimit and raises all buttons by the full
			// hidden height; a short list puts the light on the last button's own y.
			if(AllButtons > VisibleButton){
				
				Vector3 lightPos = SelectLight.localPosition;
				lightPos.y = transform.Find("DownLimit").localPosition.y;
				SelectLight.localPosition = lightPos;
				
				for (var i = 0; i < ActiveButtonArray.Count ; i++){
					Vector3 buttonPos = ActiveButtonArray[i].transform.localPosition;
					buttonPos.y = buttonPos.y + (DistanceY*(AllButtons - VisibleButton));
					ActiveButtonArray[i].transform.localPosition = buttonPos;
				}
			
				IDCount = AllButtons;
				
			}else{
			
				if(ActiveButtonArray.Count > 0){
				
					Vector3 lightPos = SelectLight.localPosition;
					lightPos.y = ActiveButtonArray[AllButtons - 1].transform.localPosition.y;
					SelectLight.localPosition = lightPos;
					IDCount = AllButtons;
				}
			}
		}
		
		//Touch the top
		if(Index == -1){
			
			Vector3 topPos = SelectLight.localPosition;
			topPos.y = transform.Find("UpLimit").localPosition.y;
			SelectLight.localPosition = topPos;
			IDCount = 1;
			
			if(AllButtons > VisibleButton){
				for (var j = 0; j < ActiveButtonArray.Count; j++){
					Vector3 buttonPos = ActiveButtonArray[j].transform.localPosition;
					buttonPos.y = buttonPos.y - (DistanceY*(AllButtons -VisibleButton));
					ActiveButtonArray[j].transform.localPosition = buttonPos;
				}
			}
		}

		ButtonCount.text = IDCount.ToString()+"/"+AllButtons.ToString();
	}
	
	/// <summary>
	/// Pulses an arrow to 1.1 scale for 0.15 s: 1 the up arrow, -1 the down arrow.
	/// </summary>
	virtual public System.Collections.IEnumerator  ArrowsBehaviour (int Index){
	
		if(Index == 1 ){
			UpArrow.localScale = new Vector2(1.1f,1.1f);
			yield return new WaitForSeconds(0.15f);
			UpArrow.localScale = new Vector2(1,1);
		}
		if(Index == -1 ) {
			DownArrow.localScale = new Vector2(1.1f,1.1f);
			yield return new WaitForSeconds(0.15f);
			DownArrow.localScale = new Vector2(1,1);
		}
		
	}	

	virtual public int SortMethod (GameObject A, GameObject B){
		return A.GetComponent<AlchemyButton>().ID.CompareTo(B.GetComponent<AlchemyButton>().ID);
	}
	
	virtual public void FillScrollView (){
		ActiveButtonArray.Sort(SortMethod);	
	
		for (var i = 0; i < ActiveButtonArray.Count; ++i) {
			Vector3 buttonPos = ActiveButtonArray[i].transform.localPosition;
			// With DistanceY starting at 0, button i lands at StartPosY - 1.2*i, e.g. StartPosY 2
			// gives 2, 0.8 and -0.4 for three buttons.
			buttonPos.y = StartPosY - DistanceY;
			ActiveButtonArray[i].transform.localPosition = buttonPos;
			
			DistanceY += 1.2f;
		}
		
		DistanceY = 1.2f;
	}	
	
	/// <summary>
	/// Because &amp;&amp; binds tighter than ||, the Up and Down keys count only when no joystick
	/// is connected, while the stick and D-pad always count; when both directions match, Down wins
	/// because it is tested second.
	/// </summary>
	virtual public void Controls (){
		
		//Mouse and Keyboard & Mac Controller & Xbox 360 Suport
		if(Input.GetKey(Global.GameControl.Up)  && !InputX.JoystickConnected || Input.GetAxis("Vertical") > 0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) > 0.5f || Input.GetButton(Global.GameControl.JoystickDPadUp)){
			MoveV = 1;
		}
		
		if(Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected || Input.GetAxis("Vertical") < -0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) < -0.5f || Input.GetButton(Global.GameControl.JoystickDPadDown)){
			MoveV = -1;
		}
		
		if(!Input.GetKey(Global.GameControl.Up) && !Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected ){
			MoveV = 0;
		}
		
		// With a joystick connected, MoveV keeps its last value until the stick and D-pad are all
		// neutral.
		if(InputX.JoystickConnected && Input.GetAxisRaw("Vertical") == 0 && Input.GetAxis(Global.GameControl.JoystickDPadY) == 0 && !Input.GetButton(Global.GameControl.JoystickDPadUp) && !Input.GetButton(Global.GameControl.JoystickDPadDown)){
		
			MoveV = 0;
		}
		
		//Menu Buttons
		//Up
		if(MoveV < 0){

			// Negative MoveV (Down input) advances the selection; past the last button it wraps to
			// the first.
			if(!Pressed){
				if(IDCount < AllButtons){
					IDCount++;
					StartCoroutine(MoveAllButton(1));
					StartCoroutine(ArrowsBehaviour(-1));
				}else{
					StartCoroutine(MoveEndTop(-1));
				}
				this.MenuSoundEffect.SendMessage("PlayAudio" , 2);
				Pressed =  true;
			}
			Count += Time.deltaTime;
			// Held input repeats: after 0.18 s Pressed clears and the next frame takes another
			// step.
			if(Count >= 0.18f){
				Pressed = false;
				Count = 0;
			}
		}
		
		//Down
		if(MoveV > 0){

			// Positive MoveV (Up input) steps back; at the first button it wraps to the last.
			if(!Pressed){
				if(IDCount > 1){
					IDCount--;
					StartCoroutine(MoveAllButton(-1));
					StartCoroutine(ArrowsBehaviour(1));
				}else{
					StartCoroutine(MoveEndTop(1));
			
				}
				this.MenuSoundEffect.SendMessage("PlayAudio" , 2);
				Pressed =  true;
			}
	
			Count += Time.deltaTime;
			if(Count >= 0.18f){
				Pressed = false;
				Count = 0;
			}
		}
		
		if(MoveV == 0){
			Pressed = false;
			Count = 0;
		}
	}
	
	virtual public void Update (){
		
		if(!AlchemyItemShow.activeSelf){
			Controls ();
		}

	}
	
}
