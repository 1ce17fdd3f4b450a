/*
 * Runs a conversation with an NPC. Pressing interact inside the trigger freezes the player and
 * turns the NPC toward them. It then opens the dialog bars and picks a line list from the NPC
 * flags and the saved dialog phase. FixedUpdate walks the player to the Point child, and after 0.6
 * seconds the text is typed letter by letter. Confirm presses finish the typing, move to the next
 * line, or close the dialog, and closing advances the saved phase through NextDialogPhase and
 * EventCost. Some phases stop on a yes/no panel whose answer decides whether the extra line and
 * reward are given.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine.UI;

[Serializable]
public class Npc : MonoBehaviour {
	private GlobalVar Global;
	private GameSystem GameSystem;
	private GameObject Player;
	private PlayerControl PlayerControl;
	private GameObject PlayerHUD;
	private GameObject DialogUI;
	private DialogUI DialogUIScript;
	
	private Text DialogTextBox;
	private TextMesh DialogNpcName;
	
	private Transform Point;
	
	private bool Touched;
	
	private bool IsDialogStart;
	
	/// <summary>
	/// Index of the line being shown in DialogText.
	/// </summary>
	public int DialogCount;

	public List<string> DialogText = new List<string>();
	
	public bool Edgar;
	
	public bool Vlad;
	
	public bool Glutton;
	
	public bool Graveyard;
	
	public GameObject MenuSoundEffect;
	
	private string CurrentText;
	
	/// <summary>
	/// While true, ShowDialogText waits between letters. Clearing it makes the rest of the line
	/// appear at once.
	/// </summary>
	private bool TextIsStart;
	
	/// <summary>
	/// Index of the last typed character. Update treats CurrentText.Length - 1 as the line being
	/// fully shown.
	/// </summary>
	private int Index;
	
	/// <summary>
	/// Blocks a new interaction until CanInteract has restored the player.
	/// </summary>
	private bool CanPress = true;

	/// <summary>
	/// Last line index the dialog may reach before closing.
	/// </summary>
	private int DialogLines;

	/// <summary>
	/// Set when a phase's condition or a YES answer has been met, so closing pays the reward and
	/// lets the phase advance.
	/// </summary>
	private bool EventCompleted;
	
	/// <summary>
	/// Set when the confirm panel must be shown once the current line is fully typed.
	/// </summary>
	private bool StartEvent;

	public GameObject GluttonEmporium;

	/// <summary>
	/// False only while the player is being walked to Point.
	/// </summary>
	private bool PlayerStopMoving = true;

	private AudioSource LetterAudio;
	
	public AudioClip[] NpcAudios;
	
	public virtual void Start()
	{
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
	 	Player = GameObject.Find("Player");
		PlayerControl = Player.GetComponent<PlayerControl>();
	 	PlayerHUD = Camera.main.transform.Find("HUD").gameObject;
		Point = transform.Find("Point");
		DialogUI = Camera.main.transform.Find("DialogUI").gameObject;
		DialogUIScript = DialogUI.GetComponent<DialogUI>();
		DialogTextBox = DialogUI.transform.Find("Bar1").Find("Dialogue").Find("Text").GetComponent<Text>();
		DialogNpcName = DialogUI.transform.Find("Bar1").Find("Name").GetComponent<TextMesh>();
		LetterAudio = DialogUI.transform.Find("Bar1").Find("Dialogue").Find("Text").GetComponent<AudioSource>();
		// Done on load so Vlad is gone from the graveyard once his phase has reached 3.
		RemoveNpc();
	}

	public virtual void PlayAudio(int Index)
	{
		// EventCost only ever plays index 0, so NpcAudios needs at least one clip.
		GetComponent<AudioSource>().clip = NpcAudios[Index];
		GetComponent<AudioSource>().Play();
	}
	
	public virtual void RemoveNpc()
	{
		if (Vlad && Graveyard && Global.GameData.VladDialogPhase >= 3)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void InizializeDialog()//Seleziona la chat corretta in base all'avanzamento del gioco
	{
		// The three NPC checks are independent. A phase value with no matching branch keeps the
		// previous DialogText.
		if (Edgar)//Edgar
		{
			DialogNpcName.text = (string)GameSystem.NpcNames[0];
			int Or = (int)Global.GameData.EdgarDialogPhase;
			if (1 == Or)
			{
				DialogText = (List<string>)GameSystem.EdgarDialog1;
			}
			else if (2 == Or)
			{
				DialogText = (List<string>)GameSystem.EdgarDialog2;
			}
			else if (3 == Or)
			{
				DialogText = (List<string>)GameSystem.EdgarDialog3;
			}
			else if (4 == Or)
			{
				DialogText = (List<string>)GameSystem.EdgarDialog4;
			}
			else if (5 == Or)
			{
				DialogText = (List<string>)GameSystem.EdgarDialog5;
			}
			else if (6 == Or)
			{
				DialogText = (List<string>)GameSystem.EdgarDialog6;
			}
		}

		if (Vlad)//Vlad
		{
			DialogNpcName.text = (string)GameSystem.NpcNames[1];
			int Or = (int)Global.GameData.VladDialogPhase;
			if (1 == Or)
			{
				DialogText = (List<string>)GameSystem.VladDialog1;
			}
			else if (2 == Or)
			{
				DialogText = (List<string>)GameSystem.VladDialog2;
			}
			else if (3 == Or)
			{
				DialogText = (List<string>)GameSystem.VladDialog3;
			}
		}
		
		if (Glutton)//Glutton
		{
			DialogNpcName.text = (string)GameSystem.NpcNames[2];
			int Or = (int)Global.GameData.GluttonDialogPhase;
			if (1 == Or)
			{
				DialogText = (List<string>)GameSystem.GluttonDialog1;
			}
		}
		
		// Last valid index. For example, a list of 4 lines gives 3.
		DialogLines = (int)(DialogText.Count - 1);
		// Must run after DialogLines is set, because it may override DialogLines and DialogCount.
		DialogEvent();
		CurrentText = DialogText[DialogCount];
	}

	public virtual void DialogEvent()//controlla se l'aggiunta di una linea dialogo/evento è necessaria
	{
		EventCompleted = false;
		StartEvent = false;
		if (Edgar && Graveyard)
		{
			if (5 == Global.GameData.EdgarDialogPhase)
			{
				if (30 <= Global.GameData.ZombieDeathCount + Global.GameData.DeformedZombieDeathCount + Global.GameData.SkeletonSoldierDeathCount
					+ Global.GameData.SkeletonSoldierDeathCount)
				{
					DialogCount = (int)1;
					EventCompleted = true;
				} else {
					DialogLines = 0;
				}
			}
		}
		
		if (Vlad && Graveyard)
		{
			if (2 == Global.GameData.VladDialogPhase)
			{
				if (20 <= Global.GameData.MaterialQuantity[5])
				{
					DialogCount = (int)1;
					StartEvent = true;
				} else {
					DialogLines = 0;
				}
			}
		}
	}

	public virtual void EventCost()//esegue eventi/ricompense
	{
		// The material count is checked again here, so the key is only given and 20 only
		// subtracted while at least 20 remain.
		if (Vlad && Graveyard && 2 == Global.GameData.VladDialogPhase && 20 <= Global.GameData.MaterialQuantity[5])
		{
			Global.GameData.KeyQuantity[6] = 1;
			Global.GameData.MaterialQuantity[5] -= 20;
			PlayAudio(0);
		}
		
		if (Edgar && Graveyard)
		{
			if (3 == Global.GameData.EdgarDialogPhase)
			{
				Global.GameData.HammerList[0] = true;
				PlayAudio(0);
			}
			
			if (5 == Global.GameData.EdgarDialogPhase)
			{
				Global.GameData.CurrSoulCount += 20000;
				PlayAudio(0);
			}
		}
	}

	public virtual void NextDialogPhase()//aumenta il livello di avanzamento del dialogo rispettivo all'npc se necessario
	{
		// Edgar's phase stops at 6 and Vlad's at 3.
		if (Edgar && Graveyard && Global.GameData.EdgarDialogPhase < 6)
		{
			// Phase 3 gives its reward unconditionally, then the phase advances.
			if (3 == Global.GameData.EdgarDialogPhase)
			{
				EventCost();
			}			
			
			// Phase 5 stays put until its kill condition has been met.
			if (5 == Global.GameData.EdgarDialogPhase && !(EventCompleted))
			{
				return;
			}
			
			if (EventCompleted)
			{
				EventCost();
			}
			
			Global.GameData.EdgarDialogPhase++;
		}
		
		if (Vlad && Graveyard && Global.GameData.VladDialogPhase < 3)
		{
			// Phase 2 only advances after a YES answer has set EventCompleted.
			if (2 == Global.GameData.VladDialogPhase && !(EventCompleted))
			{
				return;
			}

			if (EventCompleted)
			{
				EventCost();
			}

			Global.GameData.VladDialogPhase++;
		}
	}
	
	public virtual IEnumerator WaitBeforeStartDialog(float T)
	{
		yield return new WaitForSeconds((float)T);
		TextIsStart = true;
		this.StartCoroutine_Auto(ShowDialogText());
		// Set after the typing starts, so confirm presses are ignored during the wait.
		IsDialogStart = true;
	}
	
	public virtual IEnumerator ShowDialogText()
	{
		DialogTextBox.text = string.Empty;//azzera il testo
		for (int i = 0; i < CurrentText.Length; i++)
		{
			// Each character appends to the box and plays the letter sound. When TextIsStart is
			// false the loop finishes in the same frame.
			DialogTextBox.text = (string)RuntimeServices.op_Addition(DialogTextBox.text, CurrentText[i]);
			LetterAudio.Play();
			Index = (int)i;
			if (TextIsStart)
			{
				yield return new WaitForSeconds((float)0.03f);
			}
		}
	}
	
	/// <summary>
	/// Hides the bars over T seconds, then gives control back to the player and re-enables
	/// interaction.
	/// </summary>
	public virtual IEnumerator CanInteract(float T)
	{
		DialogTextBox.text = string.Empty;//azzera il testo
		DialogUIScript.HideBars(T);
		yield return new WaitForSeconds((float)T);
		PlayerHUD.SetActive(true);
		PlayerControl.Stop = false;
		PlayerControl.CollisionBox.SetActive(true);
		CanPress = true;
		Touched = false;
	}

	public virtual void OpenGluttonEmporium()
	{
		// The emporium opens only on line index 1, and only once that line is fully typed.
		if (Glutton && 1 == DialogCount && Index == CurrentText.Length - 1)
		{
			GluttonEmporium.SetActive(true);
		}
	}
	
	public virtual void Update()
	{
		// Normal dialog input is handled only while neither the confirm panel nor the emporium is
		// open. The else branch handles the panel's answer.
		if (!DialogUIScript.Confirm.activeSelf && (GluttonEmporium == null || !GluttonEmporium.activeSelf))
		{
			// The keyboard confirm counts only when no joystick is connected. Joystick button A
			// always counts.
			if ((Global.DialogActive && IsDialogStart) && ((Input.GetKeyDown(Global.GameControl.Confirm) && !InputX.JoystickConnected)
				|| Input.GetButtonDown(Global.GameControl.JoystickButtonA)))
			{
				// A press during typing makes the coroutine dump the rest of the line.
				if (true == TextIsStart && Index != CurrentText.Length)
				{
					TextIsStart = false;
				}

				if (DialogCount >= DialogLines && Index == CurrentText.Length - 1)
				{
					DialogNpcName.text = string.Empty;
					DialogTextBox.text = string.Empty;
					DialogCount = 0;
					CurrentText = (string)DialogText[DialogCount];
					IsDialogStart = false;
					Global.DialogActive = false;
					NextDialogPhase();
					this.StartCoroutine_Auto(CanInteract(0.2f));
				}

				OpenGluttonEmporium();

				// The IsDialogStart check keeps a press that just closed the dialog from also
				// advancing it.
				if (DialogCount < DialogLines && IsDialogStart && Index == CurrentText.Length - 1)
				{
					DialogTextBox.text = string.Empty;//azzera il testo
					DialogCount++;
					CurrentText = (string)DialogText[DialogCount];
					TextIsStart = true;
					this.StartCoroutine_Auto(ShowDialogText());
				}
				MenuSoundEffect.SendMessage("PlayAudio", 9);
			}
			
			// Shows the confirm panel once the event line is fully typed, and only once per
			// StartEvent.
			if ((Global.DialogActive && IsDialogStart && Index == CurrentText.Length - 1) && StartEvent)
			{
				DialogUIScript.Confirm.SetActive(true);
				StartEvent = false;
			}
		} else {//Permette di scegliere se eseguire o meno un evento
			// YES moves to the next line and marks the event complete, so the close will pay the
			// reward and advance the phase.
			if ("YES" == DialogUIScript.Confirm.GetComponent<DialogConfirm>().EventResult)
			{
				DialogTextBox.text = string.Empty;//azzera il testo
				DialogCount++;
				CurrentText = (string)DialogText[DialogCount];
				TextIsStart = true;
				this.StartCoroutine_Auto(ShowDialogText());
				EventCompleted = true;
				DialogUIScript.Confirm.SetActive(false);
			}
			
			if ("NO" == DialogUIScript.Confirm.GetComponent<DialogConfirm>().EventResult)
			{
				DialogCount = 0;
				DialogLines = 0;
				DialogTextBox.text = string.Empty;//azzera il testo
				CurrentText = (string)DialogText[DialogCount];
				TextIsStart = true;
				this.StartCoroutine_Auto(ShowDialogText());
				DialogUIScript.Confirm.SetActive(false);
			}
		}

		if ((Input.GetKeyDown(Global.GameControl.InteractKey) && !InputX.JoystickConnected) 
			|| Input.GetButtonDown(Global.GameControl.JoystickButtonRB))
		{
			if (Touched && CanPress)
			{
				if (PlayerControl.PlayerCanInteract())
				{
					PlayerControl.Stop = true;
					// Only horizontal velocity is zeroed, so vertical motion is kept.
					Vector2 velocity = PlayerControl.Rigidbody2D.velocity;
					velocity.x = 0;
					PlayerControl.Rigidbody2D.velocity = velocity;
					PlayerControl.CollisionBox.SetActive(false);

					// The NPC's x scale becomes -1 when the player is to its right, and 1
					// otherwise.
					if (!(Player.transform.position.x <= transform.position.x))
					{
						Vector3 npcScale = transform.localScale;
						npcScale.x = -1;
						transform.localScale = npcScale;
					} else {
						Vector3 npcScale = transform.localScale;
						npcScale.x = 1;
						transform.localScale = npcScale;
					}
					
					Vector3 tipScale = transform.Find("Tip").localScale;
					// Copying the parent's sign makes the child's world scale x always 1 (-1 ×
					// -1), so the tip is never mirrored.
					tipScale.x = transform.localScale.x;
					transform.Find("Tip").localScale = tipScale;
					PlayerHUD.SetActive(false);
					transform.Find("Tip").gameObject.SetActive(false);
					// Starts the walk toward Point in FixedUpdate.
					PlayerStopMoving = false;
					
					Global.DialogActive = true;
					CanPress = false;
					DialogUIScript.ShowBars(0.3f, true);
					InizializeDialog();
				}
			}
		}
	}

	public virtual void FlipPlayerX(bool Center)
	{
		// While walking, the x scale is -1 when Point is to the player's right. The center case
		// uses the same convention, so the player ends up facing the NPC.
		if (!Center)
		{
			if (!(Point.position.x <= Player.transform.position.x))
			{
				Vector3 playerScale = Player.transform.localScale;
				playerScale.x = -1;
				Player.transform.localScale = playerScale;
			} else {
				Vector3 playerScale = Player.transform.localScale;
				playerScale.x = 1;
				Player.transform.localScale = playerScale;
			}
		} else {
			if (!(Player.transform.position.x <= transform.position.x))
			{
				Vector3 playerScale = Player.transform.localScale;
				playerScale.x = 1;
				Player.transform.localScale = playerScale;
			} else {
				Vector3 playerScale = Player.transform.localScale;
				playerScale.x = -1;
				Player.transform.localScale = playerScale;
			}
		}
	}

	public virtual void FixedUpdate()//sposta il giocatore verso l'npc
	{
		if (Global.DialogActive && !PlayerStopMoving)
		{
			PlayerControl.Animator.SetBool("Move", true);
			FlipPlayerX(false);
			// The speed is PlayerSPD / 50 units per second. For example, 100 gives 2 units per
			// second, or 0.04 per step at a 0.02 fixed step. The z position is held at -1.
			Player.transform.position = Vector3.MoveTowards(Player.transform.position, new Vector3(Point.transform.position.x, (float)Player.transform.position.y, 
					- 1), Global.PlayerSPD / 50 * Time.fixedDeltaTime);
			
			// MoveTowards lands exactly on the target, so this comparison succeeds on arrival.
			// Setting PlayerStopMoving keeps the dialog start from repeating.
			if (Player.transform.position == new Vector3(Point.transform.position.x, (float)Player.transform.position.y, -1))
			{
				FlipPlayerX(true);
				PlayerControl.Animator.SetBool("Move", false);
				this.StartCoroutine_Auto(WaitBeforeStartDialog(0.6f));
				PlayerStopMoving = true;
			}
		}
	}

	public virtual void OnTriggerEnter2D(Collider2D coll)
	{
		// The Tip shows, and interaction is allowed, only while the player's collider is inside
		// this trigger.
		if (coll.gameObject.tag == "PlayerCollider")
		{
			transform.Find("Tip").gameObject.SetActive(true);
			Touched = true;
		}
	}

	public virtual void OnTriggerExit2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "PlayerCollider")
		{
			transform.Find("Tip").gameObject.SetActive(false);
			Touched = false;
		}
	}

	public virtual void Main() {}
}
