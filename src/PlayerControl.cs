/*
 * Controls a 2D side-scrolling player character. Each frame, Update reads keyboard or joystick
 * input and probes the scene with layer-masked linecasts from child marker transforms. From those
 * results it sets flags and animator states for moving, jumping, combo and air attacks, special
 * skills, defending, evading, wall and rope hanging, menus, telescope and death. FixedUpdate then
 * turns the stored horizontal input into rigidbody velocity. State is shared through the GlobalVar
 * object found in Start, whose GameData holds HP, energy, SP, equipment and the saved respawn
 * position. Most Start, End and Spawn helpers are not called inside this class and act only when
 * invoked from outside.
 */
using UnityEngine;
using System.Collections; 

[System.Serializable] 
    public class PlayerControl : MonoBehaviour  {
	
	/// <summary>
	/// Resolved in Start from the scene object named GlobalVar; supplies pause, death and
	/// strong-attack flags, PlayerSPD and the GameData used throughout, so Start must run before
	/// any other method here.
	/// </summary>
	private GlobalVar Global;
	public Rigidbody2D Rigidbody2D;
	public Animator Animator;
	/// <summary>
	/// Its AudioSource plays every clip chosen by PlayActionSound.
	/// </summary>
	private GameObject PlayerAttack;
	/// <summary>
	/// Its PlayerSkillAttack component receives the damage bonus and element flags in
	/// SetSkillsPower.
	/// </summary>
	private GameObject PlayerSkillAttack;
	/// <summary>
	/// Its AudioSource plays hit sounds; FallInDeathTerrian deactivates it during a respawn, and
	/// ActiveAfterReborn turns it back on.
	/// </summary>
	public GameObject CollisionBox;
	
	/// <summary>
	/// Its ItemsShortcut component is asked every active frame to change container and handle
	/// shortcut use, and EndUseItem spawns items from it.
	/// </summary>
	public GameObject ShortcutItems;
	public GameObject ConsumableItem;
	public GameObject HitEffect;
	public GameObject DefendParticleEffect;
	public GameObject RunningSmoke;
	public GameObject JumpSmoke;
	public GameObject SlideSmoke;
	public GameObject DMGBanner;
	/// <summary>
	/// Spawned when falling into death terrain; the dropped weapon is parented to it.
	/// </summary>
	public GameObject Piece;
	
	/// <summary>
	/// Origin point for running smoke.
	/// </summary>
	private Transform RSPos;
	/// <summary>
	/// Child of the main camera, toggled by ShowTelescopeHUD and hidden again by the falling check
	/// in Update or on death.
	/// </summary>
	private GameObject TelescopeHUD;
	
	/// <summary>
	/// Horizontal input as -1, 0 or 1; Update writes it and FixedUpdate multiplies it by PlayerSPD,
	/// or zeroes it while movement is blocked.
	/// </summary>
	private int MoveH;
	/// <summary>
	/// Gates both facing flips in Update and walking velocity in FixedUpdate; attacks, skills and
	/// evades clear it.
	/// </summary>
	public bool CanMove = true;
	/// <summary>
	/// While true, Update skips sensing and input and FixedUpdate applies no walking; set by the
	/// menu, the telescope and death-terrain falls.
	/// </summary>
	public bool Stop;
	public Vector2 PlayerLastGroundPos;
	
	/// <summary>
	/// Set on any jump and cleared when grounded without a wall hang, or by EndJumpAction; it
	/// blocks further jumps and evades.
	/// </summary>
	public bool Jump;
	
	/// <summary>
	/// Allows one air jump; cleared by ground or hang jumps, by dropping from a hang and by
	/// ResetMove.
	/// </summary>
	public bool DoubleJump;
	
	public bool Attack;
	
	/// <summary>
	/// Cleared only by ResetMove; while true, head bumps are ignored, and Collisions staggers the
	/// player only if stability is low enough.
	/// </summary>
	public bool IsInAttack = false;
	public bool IsInJumpAttack = false;
	/// <summary>
	/// Set by an air attack and cleared on landing or on a hang; it blocks new attacks and jumps
	/// meanwhile.
	/// </summary>
	public bool JumpAction;
	
	public bool SpecialSkill;
	
	public bool Evade;
	
	/// <summary>
	/// True while the defend input is held on the ground; Collisions uses it together with facing
	/// to decide whether a hit is blocked.
	/// </summary>
	public bool Defend;
	
	/// <summary>
	/// Set by a head bump or a hit; Update skips sensing and input until EndStun or ResetMove
	/// clears it.
	/// </summary>
	public bool Stun;
	
	/// <summary>
	/// Set when energy runs out during a grounded attack; Rest is raised to 2 until EndWeak.
	/// </summary>
	public bool Weak;
	
	/// <summary>
	/// Becomes true 0.07 s after a wall or rope latch (SetHang); jumping off or dropping from a
	/// hang needs it.
	/// </summary>
	public bool IsHang;
	/// <summary>
	/// Number of grounded attack presses in the current combo; AttackConcat plays a stage only when
	/// its Index equals this count, and ResetAttack sets it back to 0.
	/// </summary>
	private int CountAttack;
	
	
	/// <summary>
	/// ImmortalFrame and ImmortalFrameTrap stay true for the whole blink in ImmortalAfterHit;
	/// ImmortalFrameEvade makes Collisions skip damage unless the enemy attack has NoEvadeAttack.
	/// </summary>
	public bool ImmortalFrame;
	public bool ImmortalFrameEvade;
	public bool ImmortalFrameTrap;
	
	public bool UseItem;
	
	/// <summary>
	/// Grounded is a Ground-layer linecast from GS1 to GS2; SpecialGrounded is the same line on the
	/// SpecialGround layer and prevents saving the respawn point.
	/// </summary>
	public bool Grounded;
	public bool SpecialGrounded;
	
	/// <summary>
	/// Ground-layer checks at GS1 and GS2 alone; both must be true before the respawn position is
	/// saved.
	/// </summary>
	private bool G1;
	private bool G2;
	
	/// <summary>
	/// Other-layer hit along the GS1 to GS2 line; while true, air attacks and air jumps are
	/// refused.
	/// </summary>
	public bool JumpPlatformSensor;
	/// <summary>
	/// Enemy-layer hit at ES, tested only while grounded; it zeroes horizontal speed and blocks
	/// walking in FixedUpdate, and a hit on EnemySensor2 cancels it.
	/// </summary>
	public bool EnemySensor;
	/// <summary>
	/// Not assigned in this class; when set, smoke is parented to it, a ground jump clears its
	/// MovingPlatformTouched flag, and the telescope and the Stop release are refused.
	/// </summary>
	public GameObject MovingPlatform;
	public bool EnemySensor2;
	/// <summary>
	/// Ground-layer hit at HS; in the air it triggers the HeadHit stun, and it stops EndJumpAction
	/// from playing Fall.
	/// </summary>
	private bool HeadSensor;
	/// <summary>
	/// Ground-layer line from WSS to the foot's x while airborne and not hanging; it caps falling
	/// at -6 and drives the WallSlide animator bool.
	/// </summary>
	private bool WallSensor;
	/// <summary>
	/// RopeHang-layer hit at WH1, tested under the same conditions as WallHang; RopeTarget keeps
	/// the hit result itself.
	/// </summary>
	public bool RopeHang;
	public RaycastHit2D RopeTarget;
	/// <summary>
	/// While on a rope, FixedUpdate moves the player at half speed and only when RopeBlock is true.
	/// </summary>
	public bool IsOnRope;
	/// <summary>
	/// RopeHang-layer hit at WH2, needed for moving along a rope and for the Move animation while
	/// hanging.
	/// </summary>
	private bool RopeBlock;
	/// <summary>
	/// Ground-layer checks at EG and JEG; the speed attacks and evade speed stops read them instead
	/// of Grounded.
	/// </summary>
	private bool EvadeGrounded;
	private bool JumpEvadeGrounded;
	
	private Transform GS1;
	private Transform GS2;
	private Transform WH1;
	private Transform WH2;
	private Transform EG;
	private Transform JEG;
	/// <summary>
	/// WallHang-layer hit along the WH1 to WH2 line; once latched it stays true until a jump, a
	/// drop or a hit clears it, because CheckHang then stops the recheck.
	/// </summary>
	private bool WallHang;
	/// <summary>
	/// Guards hang detection; cleared on latch and for 0.2 s after letting go through FallDownHang,
	/// so the player does not regrab at once.
	/// </summary>
	private bool CheckHang = true;
	private Transform ES;
	private Transform HS;
	private Transform WSS;
	private Transform Foot;
	
	public bool StrongAttack;
	
	/// <summary>
	/// ActionSounds index 5 plays on a hang, 6 on jumps and 7 on a blocked hit; HitSounds is picked
	/// at random from indices 0 to 2.
	/// </summary>
	public AudioClip[] ActionSounds;
	public AudioClip[] HitSounds;
	
	private float TapSpeed= .3f;
	private float LastTapTime;
	private float TapSpeed2 = .3f;
	private float LastTapTime2;
	
	/// <summary>
	/// Seconds the defend input has been held; a hit while it is at most 0.1 counts as a deflect.
	/// </summary>
	private float CountDeflect;
	private float StaminaIncrement = 10;
	
	/// <summary>
	/// Minimum energy compared in the attack check; energy of exactly zero also passes that check.
	/// </summary>
	private int StaminaMinPerc;
	/// <summary>
	/// Multiplier in RefillStamina: 1 normally and 2 while Weak, which doubles the base 50 percent
	/// per second.
	/// </summary>
	private int Rest = 1;
	
	/// <summary>
	/// Set from outside; Collisions handles a hit only while this is true and clears it after
	/// handling.
	/// </summary>
	public bool PlayerHit;
	
	/// <summary>
	/// Passed to Collisions every active frame; its tag, EnemyAttack or Trap, selects the damage
	/// path.
	/// </summary>
	public Collider2D PlayerCollider;
	
	/// <summary>
	/// Indexed by WeaponID - 1, so it holds one prefab per weapon ID 1 to 10 in that order.
	/// </summary>
	public GameObject[] WeaponsFall;
	/// <summary>
	/// Set as a side effect of WeaponsName, from 1 to 10; it is stale until WeaponsName has been
	/// called.
	/// </summary>
	private int WeaponID;
	private bool ResetOneTime;

	/// <summary>
	/// Resolves Global and the named child markers, then restores the saved position and facing
	/// from GameData. PlayerDeath and PlayerStrongAttack are reset so a reloaded scene starts
	/// alive.
	/// </summary>
	public virtual void  Start (){
		Global = (GlobalVar) GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		
		GS1 = transform.Find("GS1");
		GS2 = transform.Find("GS2");
		EG = transform.Find("EG");
		JEG = transform.Find("JEG");
		WH1 = transform.Find("WH1");
		WH2 = transform.Find("WH2");
		ES = transform.Find("ES");
		HS = transform.Find("HS");
		WSS = transform.Find("WSS");
		Foot = transform.Find("Foot");
		RSPos = transform.Find("RSPos");
		TelescopeHUD = Camera.main.transform.Find("TelescopeHUD").gameObject;
		
		Rigidbody2D = GetComponent<Rigidbody2D>();
		Animator = GetComponent<Animator>();
		PlayerAttack = transform.Find("Attack").gameObject;
		PlayerSkillAttack = transform.Find("SkillAttack").gameObject;
		CollisionBox = transform.Find("Collision").gameObject;

		
		Global.PlayerStrongAttack = false;
		Global.PlayerDeath 		= false;
			
		Global.GameData.SceneName = ApplicationX.loadedLevelName();

		// The z of -1 keeps the player on a fixed depth whatever was saved.
		transform.position  = new Vector3  ( Global.GameData.PlayerPosX , Global.GameData.PlayerPosY , -1 );
		transform.localScale = new Vector3 ( Global.GameData.PlayerScaleX , transform.localScale.y , transform.localScale.z );
		
		// Adds the camera's own position to the player's, with 2.35 more on y: a player at (10, 2,
		// -1) and a camera at (0, 0, -10) put the camera at (10, 4.35, -11).
		Camera.main.transform.position = transform.position + new Vector3   ( Camera.main.transform.position.x ,  Camera.main.transform.position.y + 2.35f ,  Camera.main.transform.position.z );
	} //End Void Start.... End the initialization
	
	/// <summary>
	/// Each flag is checked in turn, so if several are true the last one wins, and null is returned
	/// when none is. The string builds animator state names: Sword with stage 1 gives
	/// "AttackSword1".
	/// </summary>
	public virtual string WeaponsName (){  
		//This is the Animator name for Attack animation and JumpAttack, once we change weapons it will call the correct attack animation! ;)
		string CurrentWeapon = null;
		if(Global.GameData.Sword){
			CurrentWeapon  = "Sword";
			WeaponID = 1;
		}
		if(Global.GameData.TwinAxe){
			CurrentWeapon  = "TwinAxe";
			WeaponID = 2;
		}
		if(Global.GameData.Hammer){
			CurrentWeapon  = "Hammer";
			WeaponID = 3;
		}
		if(Global.GameData.Spear){
			CurrentWeapon  = "Spear";
			WeaponID = 4;
		}
		if(Global.GameData.Rapier){
			CurrentWeapon  = "Rapier";
			WeaponID = 5;
		}
		if(Global.GameData.Katana){
			CurrentWeapon  = "Katana";
			WeaponID = 6;
		}
		if(Global.GameData.TwinBlade){
			CurrentWeapon  = "TwinBlade";
			WeaponID = 7;
		}
		if(Global.GameData.ScepterMace){
			CurrentWeapon  = "ScepterMace";
			WeaponID = 8;
		}
		if(Global.GameData.ArcaneBook){
			CurrentWeapon  = "ArcaneBook";
			WeaponID = 9;
		}
		if(Global.GameData.TermoGuntlets){
			CurrentWeapon  = "TermoGuntlets";
			WeaponID = 10;
		}
		
		return CurrentWeapon;
	} //End Void WeaponsName
	
	/// <summary>
	/// Spends the weapon's energy cost, faces the held input direction and, from the third combo
	/// press on (CountAttack 3 or more), marks the attack as strong in Global.
	/// </summary>
	public virtual void  CanAttack ( int Index  ){
		if(!Global.PlayerDeath){
			UseStamina(Global.GameData.EquipEnergyUsage);
			
			if(Index == 0)
				Attack  = false ;	//This means that it is the first attack
			
			if( MoveH >0 ){
				var PlayerScaleX  = -1; //-1 for Right side... 1 for left side
				transform.localScale = new Vector3(PlayerScaleX, transform.localScale.y, transform.localScale.z); //Flip the Direction Of the Player
			}
			if( MoveH <0 ){
				var PlayerScaleXNeg  = 1;
				transform.localScale = new Vector3(PlayerScaleXNeg, transform.localScale.y, transform.localScale.z); //Flip the Direction Of the Player    
			}
			
			if( CountAttack >= 3){
					Global.PlayerStrongAttack = true;
			}
		}
	} //End Void CanAttack
	
	public virtual void  SetStrongAttack(){
Global.PlayerStrongAttack = true;
	} //End Void SetStrongAttack
	
	/// <summary>
	/// Once a combo has passed three presses (CountAttack 4) it wraps to 1 and clears the strong
	/// flag. A stage plays only if Index matches the press count: after the third press, Index 3
	/// plays "AttackSword3" and Index 2 does nothing.
	/// </summary>
	public virtual void  AttackConcat ( int Index  ){
		//This is to connect the three attacks...

		if(Attack &&  CountAttack > 3){
			CountAttack = 1	;
			Global.PlayerStrongAttack = false;
		}
			
		if ( Index == CountAttack  && !Global.PlayerDeath ){
			Animator.Play ("Attack" + WeaponsName() + Index, -1, 0);
		}
	} //End Void AttackConcat
	
	/// <summary>
	/// Wraps at more than two presses, so the fist chain cycles through AttackFist1 and
	/// AttackFist2.
	/// </summary>
	public virtual void  AttackFistConcat ( int Index  ){
		//This is the same as AttackConcat but for hand-to-hand attacks
	
		if(Attack && CountAttack >2)
			CountAttack = 1	;

		if ( Index == CountAttack  && !Global.PlayerDeath )
			Animator.Play ("AttackFist" + Index, -1, 0);
	} //End Void AttackFistConcat
	
	public virtual void  ResetAttack (){
		//This resets the attack settings for when the player return to Idle True
		Attack    = false;
		CountAttack = 0;
	} //End Void ResetAttack
	
	public virtual void  StopSpeedAttack (){
		//this cleans any speed or force applied to player during attacks
		var ResetXF    = 0;
		Rigidbody2D.velocity = new Vector2(ResetXF, Rigidbody2D.velocity.y);
	} //End Void StopSpeedAttack
	
	/// <summary>
	/// Runs only when EvadeGrounded is true with no enemy ahead, or when airborne, and only while
	/// alive. Velocity x is reset and then set to PlayerSPD * fixedDeltaTime toward the facing
	/// side; PlayerSPD 300 at 0.02 s gives 6 units per second.
	/// </summary>
	public virtual void  StartSpeedAttack (){
		//this start the speed force to the player during attacks if he hits the grounded and onground sensor this return right at 0 so the player doesnt fly up, or could become grounded.. ;-)
		if((EvadeGrounded && !EnemySensor || !Grounded) && !Global.PlayerDeath){
		
			//Clear the velocity to zero, so we don't have the problem when the player is attacking while doing the jump attack animation... ;-)
			var ResetXF  = 0;
			Rigidbody2D.velocity = new Vector2(ResetXF, Rigidbody2D.velocity.y);
		
			// A scale x of 1 faces left (see the Update flip), so the push is negative.
			if(transform.localScale.x == 1){
				Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x + -Global.PlayerSPD * Time.fixedDeltaTime, Rigidbody2D.velocity.y);
			}else {
				Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x + Global.PlayerSPD * Time.fixedDeltaTime, Rigidbody2D.velocity.y);
			}
		}
	} //End Void StartSpeedAttack
	
	/// <summary>
	/// Same as StartSpeedAttack but needs EvadeGrounded and scales by Force; Force 2 with PlayerSPD
	/// 300 at 0.02 s gives 12 units per second.
	/// </summary>
	public virtual void  StartSkillSpeedAttack ( float Force  ){
		//this start the speed force to the player during attacks if he hits the grounded and onground sensor this return right at 0 so the player doesnt fly up, or could become grounded.. ;-)
		if(EvadeGrounded && !Global.PlayerDeath){
		
			//Clear the velocity to zero, so we don't have the problem when the player is attacking while doing the jump attack animation... ;-)
			var ResetXF  = 0;
			Rigidbody2D.velocity = new Vector2(ResetXF, Rigidbody2D.velocity.y);
		
			if(transform.localScale.x == 1){
				Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x + -Global.PlayerSPD * Force * Time.fixedDeltaTime, Rigidbody2D.velocity.y);
			}else {
				Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x + Global.PlayerSPD * Force* Time.fixedDeltaTime, Rigidbody2D.velocity.y);
			}
		}
	} //End Void StartSkillSpeedAttack
	
	/// <summary>
	/// Resets the skill component, then sets its bonus and the strong flag by weapon and
	/// EquipSkillID; if several weapon flags are set, the later block overwrites. After 0.3 s it
	/// clears the evade invulnerability that Update grants when a skill starts.
	/// </summary>
	public virtual IEnumerator SetSkillsPower (){
		PlayerSkillAttack PSA = PlayerSkillAttack.GetComponent<PlayerSkillAttack>();
		PSA.SkillATKBonus = 0;
		PSA.Fire	 = false;
		PSA.Poison 	 = false;
		
		//Sword
		if(Global.GameData.Sword){
			if(Global.GameData.EquipSkillID == 1){ //Assault
				PSA.SkillATKBonus = 2;
				Global.PlayerStrongAttack=  true;
			}else if(Global.GameData.EquipSkillID == 2){ //Thirst Slash
				PSA.SkillATKBonus = 3;
				Global.PlayerStrongAttack=  true;
			}
		} 
		
		//Hammer
		if(Global.GameData.Hammer){
			if(Global.GameData.EquipSkillID == 1){ //Hammer Slam
				PSA.SkillATKBonus = 2;
				Global.PlayerStrongAttack=  true;
			}
		} 
			
			
		//Spear
		if(Global.GameData.Spear){
			if(Global.GameData.EquipSkillID == 1){ //Piercing double attack
				PSA.SkillATKBonus = .5f;
			}
		} 
		
		
		yield return new WaitForSeconds(.3f);
			ImmortalFrameEvade = false;
	} //End Void SetSkillsPower
	
	/// <summary>
	/// Force is added, not assigned, so it stacks with the current vertical motion.
	/// </summary>
	public virtual void  StartJumpAttack ( float Force  ){
		Rigidbody2D.AddForce(new Vector2( 0 , Force) );
	} //End Void StartJumpAttack
	
	public virtual void  ReturnIdle (){ if(!Global.PlayerDeath){ //this is the actual return to idle true, and must be called in all endAnim actions! ;)
		Animator.Play("Idle",-1,0);
	} //End Void ReturnIdle
	}
	
	/// <summary>
	/// When the head sensor touches ground, Fall is not played, which leaves the HeadHit state from
	/// Update in place.
	/// </summary>
	public virtual void  EndJumpAction (){ if(!Global.PlayerDeath){
		if(!JumpAction && !HeadSensor)
			Animator.Play("Fall",-1,0); //This Plays the Fall anima exactly when the jump anima is over
		
		Jump = false;
	} //End Void EndJumpAction
	}
	
	public virtual void  EndJumpAttack (){ if(!Global.PlayerDeath){
		Animator.Play("Fall",-1,0);
		CanMove = true;
	} //End Void EndJumpAttack
	}
	
	/// <summary>
	/// Blocks hang detection for 0.2 s after leaving a wall or rope.
	/// </summary>
	public virtual IEnumerator FallDownHang (){
		CheckHang = false;
		
		yield return new WaitForSeconds (.2f);
		
		CheckHang = true;
	}
	
	/// <summary>
	/// Clears all action flags at once; Defend, Jump, Weak and Stop are left as they are.
	/// </summary>
	public virtual void  ResetMove (){
		Stun = false;
		CanMove = true;
		CountAttack = 0;
		Attack = false;
		IsInAttack = false;
		IsInJumpAttack = false;
		ImmortalFrameEvade = false;
		Evade = false;
		SpecialSkill = false;
		UseItem = false;
		DoubleJump = false;
		Global.PlayerStrongAttack = false;
	} //End Void ResetMove
	
	public virtual void  ImmortalEvadeActive ()
	{ ImmortalFrameEvade = true;
	} //End Void ImmortalEvadeActive
	
	public virtual void  ImmortalEvadeDeactive ()
	{ ImmortalFrameEvade =  false;
	} //End Void ImmortalEvadeDeactive
	
	/// <summary>
	/// Zeroes x and then sets 2.5 × PlayerSPD × fixedDeltaTime toward the facing side (PlayerSPD
	/// 300 at 0.02 s gives 15). Nothing happens if scale x is not exactly 1 or -1.
	/// </summary>
	public virtual void  StartEvade (){
		if(!Global.PlayerDeath && !Stun){
			if(transform.localScale.x == 1){
				var ResetXF  = 0;
				Rigidbody2D.velocity = new Vector2(ResetXF, Rigidbody2D.velocity.y);
				var ForceX  = -Global.PlayerSPD*2.5f * Time.fixedDeltaTime;
				Rigidbody2D.velocity = new Vector2(ForceX, Rigidbody2D.velocity.y);
			}else if(transform.localScale.x == -1){
				var ResetXEF  = 0;
				Rigidbody2D.velocity = new Vector2(ResetXEF, Rigidbody2D.velocity.y);
				var FrceNegx  = Global.PlayerSPD*2.5f * Time.fixedDeltaTime;
				Rigidbody2D.velocity = new Vector2(FrceNegx, Rigidbody2D.velocity.y);
			}
		}
	} //End Void StartEvade
	
	/// <summary>
	/// The sign is opposite to StartEvade, so this evade moves away from the facing side at twice
	/// the walking speed.
	/// </summary>
	public virtual void  StartEvadeJump (){
		if(!Global.PlayerDeath && !Stun){
			if(transform.localScale.x == 1){
				var ResetXF  = 0;
				Rigidbody2D.velocity = new Vector2(ResetXF, Rigidbody2D.velocity.y);
				var ForceX  = Global.PlayerSPD*2 * Time.fixedDeltaTime;
				Rigidbody2D.velocity = new Vector2(ForceX, Rigidbody2D.velocity.y);	
			}else if(transform.localScale.x == -1){
				var ResetXEF  = 0;
				Rigidbody2D.velocity = new Vector2(ResetXEF, Rigidbody2D.velocity.y);
				var FrceNegx  = -Global.PlayerSPD*2 * Time.fixedDeltaTime;
				Rigidbody2D.velocity = new Vector2(FrceNegx, Rigidbody2D.velocity.y);
			}
			
			//So we can have similar distance for normal and jumping evade
			Rigidbody2D.AddForce( new Vector2(Rigidbody2D.velocity.x , 500));
		}
	} //End Void StartEvadeJump
	
	/// <summary>
	/// Also resets the deflect timer, so a new defend starts a fresh deflect window.
	/// </summary>
	public virtual void  EndStun (){ if(!Global.PlayerDeath){
		Animator.Play("Idle",-1,0);
		CountDeflect = 0;
		Stun = false;
	} //End Void EndStun
	}
	
	/// <summary>
	/// Index 1 spawns the item from the shortcut bar or from the scroll view, depending on
	/// ItemUsedByShotCut; any other Index only clears that flag.
	/// </summary>
	public virtual void  EndUseItem ( int Index  ){
	
		if(!Global.PlayerDeath){
			if(Index == 1 ){
				if(Global.ItemUsedByShotCut)
					ShortcutItems.GetComponent<ItemsShortcut>().SpawnItem();
				else
					ConsumableItem.GetComponent<ItemsScrollView>().SpawnItem();
			}else
				Global.ItemUsedByShotCut = false;
		} 
	} //End Void EndUseItem
	
	public virtual void  SpawnDefendParticles ()
	{ Instantiate (DefendParticleEffect, new Vector2(transform.position.x , transform.position.y + 0.8f), Quaternion.identity);
	} //End Void SpawnDefendParticles
	
	/// <summary>
	/// Smoke is placed at z -1.1 and copies the player's facing; on a moving platform it is
	/// parented there so it moves with the platform. SpawnRunningSmoke2 mirrors the facing instead.
	/// </summary>
	public virtual void  SpawnRunningSmoke (){
		GameObject RS  = Instantiate(RunningSmoke, new Vector3(RSPos.position.x, RSPos.position.y, -1.1f), Quaternion.identity) as GameObject;
		RS.transform.localScale = new Vector3(transform.localScale.x, RS.transform.localScale.y, RS.transform.localScale.z);
		
		if(MovingPlatform != null)
			RS.transform.parent = MovingPlatform.transform;
	} //End Void SpawnRunningSmoke
	
	public virtual void  SpawnRunningSmoke2 (){
		GameObject RS  = Instantiate(RunningSmoke, new Vector3(RSPos.position.x, RSPos.position.y, -1.1f), Quaternion.identity) as GameObject;
		RS.transform.localScale = new Vector3(-1 * transform.localScale.x, RS.transform.localScale.y, RS.transform.localScale.z);
		
		if(MovingPlatform != null)
			RS.transform.parent = MovingPlatform.transform;
	} //End Void SpawnRunningSmoke2
	
	public virtual void  SpawnJumpSmoke (){
		GameObject J  = Instantiate(JumpSmoke, Foot.position, Quaternion.identity) as GameObject;
		
		if(MovingPlatform != null)
			J.transform.parent = MovingPlatform.transform;
		
	} //End Void SpawnJumpSmoke
	
	public virtual void  SpawnWallSlideSmoke ( float Rot  ){
		// Placed at GS1's x and 0.4 above WSS, mirrored against the player's facing.
		GameObject S  = Instantiate(SlideSmoke, new Vector3(GS1.position.x, WSS.position.y + 0.4f, -1.1f), Quaternion.identity) as GameObject;
		S.transform.localScale = new Vector3(transform.localScale.x*-1, S.transform.localScale.y, S.transform.localScale.z);

	} //End Void SpawnWallSlideSmoke
	
	/// <summary>
	/// Turns on the telescope view, hides the HUD and stops camera follow; the falling check in
	/// Update restores them.
	/// </summary>
	public virtual void  ShowTelescopeHUD ()	{
		TelescopeHUD.SetActive (true);
		Camera.main.transform.Find("HUD").gameObject.SetActive(false);
		
		Camera.main.transform.GetComponent<MainCamera>().IsFollowPlayer = false;
	
	}
	/// <summary>
	/// Blinks the sprite alpha between 0.4 and 0.9 over seven 0.05 s waits (0.35 s), then returns
	/// it to 1. Both immortal flags stay true for the whole blink.
	/// </summary>
	public virtual IEnumerator ImmortalAfterHit (){
		ImmortalFrame = true;
		ImmortalFrameTrap = true;
		
		float Alpha  = 0.4f;
		Color SpriteRendered  = GetComponent<SpriteRenderer>().color;
		SpriteRendered.a = Alpha;
		GetComponent<SpriteRenderer>().color = SpriteRendered;
		
		yield return new WaitForSeconds(0.05f);
		
		
		Alpha  = 0.9f;
		SpriteRendered  = GetComponent<SpriteRenderer>().color;
		SpriteRendered.a = Alpha;
		GetComponent<SpriteRenderer>().color = SpriteRendered;
		
		yield return new WaitForSeconds(0.05f);
		
		Alpha  = 0.4f;
		SpriteRendered  = GetComponent<SpriteRenderer>().color;
		SpriteRendered.a = Alpha;
		GetComponent<SpriteRenderer>().color = SpriteRendered;
		
		yield return new WaitForSeconds(0.05f);
		
		Alpha  = 0.9f;
		SpriteRendered  = GetComponent<SpriteRenderer>().color;
		SpriteRendered.a = Alpha;
		GetComponent<SpriteRenderer>().color = SpriteRendered;
		
		yield return new WaitForSeconds(0.05f);
		
		Alpha  = 0.4f;
		SpriteRendered  = GetComponent<SpriteRenderer>().color;
		SpriteRendered.a = Alpha;
		GetComponent<SpriteRenderer>().color = SpriteRendered;
		
		yield return new WaitForSeconds(0.05f);
		
		Alpha  = 0.9f;
		SpriteRendered  = GetComponent<SpriteRenderer>().color;
		SpriteRendered.a = Alpha;
		GetComponent<SpriteRenderer>().color = SpriteRendered;
		
		yield return new WaitForSeconds(0.05f);
		
		Alpha  = 0.4f;
		SpriteRendered  = GetComponent<SpriteRenderer>().color;
		SpriteRendered.a = Alpha;
		GetComponent<SpriteRenderer>().color = SpriteRendered;
		
		yield return new WaitForSeconds(0.05f);
		
		Alpha  = 1;
		SpriteRendered  = GetComponent<SpriteRenderer>().color;
		SpriteRendered.a = Alpha;
		GetComponent<SpriteRenderer>().color = SpriteRendered;
		
		ImmortalFrame = false;
		ImmortalFrameTrap = false;
		
		
	} //End IEnumerator ImmortalAfterHit
	
	/// <summary>
	/// Zeroes x velocity and pushes away from Hit: a source at or left of the player gives +X, so
	/// (300, 400) from the left adds (300, 400) and from the right (-300, 400).
	/// </summary>
	public virtual void  ApplyHitForce ( float X, float Y , Transform Hit  //------------------------ This is used to apply a force in a contact moment
	 ){
		if(!Global.PlayerDeath){
		
			var ResetX  = 0;
			Rigidbody2D.velocity = new Vector2(ResetX, Rigidbody2D.velocity.y);
			
			if(Hit.position.x <= transform.position.x){
				Rigidbody2D.AddForce(new Vector2(X , Y));
			}else {
				Rigidbody2D.AddForce(new Vector2(-X , Y));
			}
		} 
	} //End Void ApplyHitForce
	
	/// <summary>
	/// Rest back to 1 returns stamina regeneration to its base rate.
	/// </summary>
	public virtual void  EndWeak (){ if(!Global.PlayerDeath){
		Animator.SetBool("Weak", false);
		
		Weak = false;
		Rest = 1;
	} //End Void EndWeak
	}
	
	/// <summary>
	/// IsHang turns true 0.07 s after the latch, and only then are jump or drop inputs from the
	/// hang accepted.
	/// </summary>
	public virtual IEnumerator SetHang (){
		yield return new WaitForSeconds(0.07f);
		IsHang = true;
	}
	
	/// <summary>
	/// Both sound methods share one AudioSource each, so a new clip replaces one still playing;
	/// Index must lie inside the array.
	/// </summary>
	public virtual void  PlayActionSound ( int Index  ){
			PlayerAttack.GetComponent<AudioSource>().clip = ActionSounds[Index];
			PlayerAttack.GetComponent<AudioSource>().Play();
	} //EndVoid PlayActionSound
	
	public virtual void  PlayHitSound ( int Index  , float Volume  )  {
			CollisionBox.GetComponent<AudioSource>().volume = Volume;
			CollisionBox.GetComponent<AudioSource>().clip = HitSounds[Index];
			CollisionBox.GetComponent<AudioSource>().Play();
	} //EndVoid PlayHitSound
	
	/// <summary>
	/// Subtracts without a floor, so energy can go below zero; jumps and evades are then refused
	/// until it is above zero again.
	/// </summary>
	public virtual bool  UseStamina ( int Value  //------------------------ This controls any stamina usage from the player.. like jumps.. attacks...
	 ){
		Global.GameData.PlayerCurrEnergy -= Value;
		
		return true;
	} //End Void UseStamina
	
	/// <summary>
	/// Regenerates only in the listed resting states on animator layer 0. The per-second gain is
	/// (50 × Rest + regen − malus − freeze) percent of max: max 100, Rest 1, no effects gives 50
	/// per second, about 1 per frame at 0.02 s.
	/// </summary>
	public virtual void  RefillStamina (){ if(AnimationName("Idle") || AnimationName("Menu") || AnimationName("Move") || AnimationName("Fall") || AnimationName("WallHang") || AnimationName("Weak") || 
		AnimationName("RopeHang") || AnimationName("RopeHangMove") ||
		AnimationName("WallSlide")
	){  
		if(Global.GameData.PlayerCurrEnergy < Global.GameData.PlayerMaxEnergy)
			Global.GameData.PlayerCurrEnergy += ((Global.GameData.PlayerMaxEnergy* (50 * Rest + Global.GameData.EffectENRegen - Global.GameData.EffectMalusEN - Global.GameData.EffectMalusFreeze))/100) * Time.deltaTime;
	} //End Void RefillStamina
	}
	
	public virtual bool  AnimationName ( string Name  //------------------------ checks the current animation state
	 ){
		// Checks only layer 0 of the animator.
		return Animator.GetCurrentAnimatorStateInfo(0).IsName(Name);
	} //EndVoid AnimationName
	
	public virtual bool  PlayerCanInteract (){
		// True only when alive, free, grounded, not jumping and in Idle or Move.
		return !Global.PlayerDeath && !SpecialSkill && !Stop && Grounded && !Jump && (AnimationName("Idle") || AnimationName ("Move"));
	}
	
	/// <summary>
	/// Scale x 1 (facing left) pushes right, so the body is thrown backward and upward.
	/// </summary>
	public virtual void  ApplyDeathForce (){
	Rigidbody2D.velocity = Vector2.zero;
		if(transform.localScale.x == 1){
			Rigidbody2D.AddForce(new Vector2( 300, 500));
		}else{
			Rigidbody2D.AddForce(new Vector2(-300, 500));
		}
	}
	
	/// <summary>
	/// Costs 50 percent of max HP in integer maths: max 101 gives 5050/100 = 50. If the player
	/// survives, the body turns kinematic and invisible and the weapon drops with Piece. After 0.5
	/// s the player is moved to the saved ground position; after 0.25 s more the Reborn animation
	/// plays with a blink. Stop stays true until ActiveAfterReborn.
	/// </summary>
	public virtual IEnumerator FallInDeathTerrian ()
	{ if(!Global.PlayerDeath){
		Stop = true;
		var ResetYF  = 0;
		Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x, ResetYF);
		int FallDMG  = 50*Global.GameData.PlayerMaxHP/100;
		Global.GameData.PlayerCurrHP -= FallDMG;
		GameObject DMGB  = Instantiate(DMGBanner, new Vector2 (transform.position.x, Foot.position.y + 0.5f), Quaternion.identity) as GameObject;
		DMGB.GetComponent<Damage>().SetColor(new Color32(255,0,0,255));
		DMGB.GetComponent<Damage>().DMG			= FallDMG;

		if(Global.GameData.PlayerCurrHP > 0)
			Rigidbody2D.isKinematic = true;
		
		PlayHitSound(Random.Range(0,3), 0.7f);
		
		if(Global.GameData.PlayerCurrHP > 0){
			transform.Find("PlayerWeapons").gameObject.SetActive(false);
			float Alpha  = 0;
			Color SpriteRendered  = GetComponent<SpriteRenderer>().color;
			SpriteRendered.a = Alpha;
			GetComponent<SpriteRenderer>().color = SpriteRendered;
			
			GameObject P  = Instantiate(Piece, new Vector3(transform.position.x, transform.position.y + 1, 1), Quaternion.identity) as GameObject;
			if(Global.GameData.EquipID != 0){
				// Uses the WeaponID left by the last WeaponsName call.
				GameObject W  = Instantiate(WeaponsFall[WeaponID-1] , Vector2.zero, Quaternion.identity) as GameObject;
				W.transform.parent = P.transform;
				W.transform.localPosition = Vector2.zero;
				
				if(transform.localScale.x == 1){
					W.transform.eulerAngles = new Vector3(W.transform.eulerAngles.x, W.transform.eulerAngles.y, Random.Range(35f,55f));
				}else {
					W.transform.eulerAngles = new Vector3(W.transform.eulerAngles.x, W.transform.eulerAngles.y, -Random.Range(35f,55f));
				}
			}
			
			yield return new WaitForSeconds(.5f);
			
			CollisionBox.SetActive(false);
		
			transform.localScale = new Vector3(Global.GameData.PlayerScaleX, transform.localScale.y, transform.localScale.z);
			transform.position = new Vector3(Global.GameData.PlayerPosX, transform.position.y, transform.position.z);
			transform.position = new Vector3(transform.position.x, Global.GameData.PlayerPosY, transform.position.z);

			Animator.SetBool("Fall" , false);
			
			yield return new WaitForSeconds(.25f);
			
			transform.Find("PlayerWeapons").gameObject.SetActive(true);
			Alpha  = 1;
			SpriteRendered  = GetComponent<SpriteRenderer>().color;
			SpriteRendered.a = Alpha;
			GetComponent<SpriteRenderer>().color = SpriteRendered;
			
			Animator.Play("Reborn", -1, 0);

			StartCoroutine(ImmortalAfterHit());
		}
	} //End Void FallInDeathTerrian
	}
	
	/// <summary>
	/// Undoes the freeze from FallInDeathTerrian: input, collision box and physics resume.
	/// </summary>
	public virtual void  ActiveAfterReborn (){
		Stop = false;
		CollisionBox.SetActive(true);
		Rigidbody2D.isKinematic = false;
	} //End Void ActiveAfterReborn
	
	/// <summary>
	/// Runs RefillStamina, sensing and input only while alive, unpaused and free. Fall-speed caps,
	/// Collisions, the death check and saving the respawn point run on every unpaused, living
	/// frame.
	/// </summary>
	public virtual  void  Update () {
	if(!Global.Pause && !Global.PlayerDeath){
		
		RefillStamina();
		
		// Passed as the layer to Animator.Play for HeadHit; -1 plays the first state with that
		// name on any layer.
		var ColsionGround  = -1;
		if(!Stop && !Stun && !UseItem && !Weak){  
			
		
			// 1 << NameToLayer builds a single-layer mask for each cast.
			SpecialGrounded = Physics2D.Linecast(GS1.position, GS2.position, 1 << LayerMask.NameToLayer("SpecialGround"));
			Grounded = Physics2D.Linecast(GS1.position, GS2.position, 1 << LayerMask.NameToLayer("Ground"));
			G1 = Physics2D.Linecast(GS1.position, GS1.position, 1 << LayerMask.NameToLayer("Ground"));
			G2= Physics2D.Linecast(GS2.position, GS2.position, 1 << LayerMask.NameToLayer("Ground"));
			EvadeGrounded = Physics2D.Linecast(EG.position, EG.position, 1 << LayerMask.NameToLayer("Ground"));
			JumpEvadeGrounded = Physics2D.Linecast(JEG.position, JEG.position, 1 << LayerMask.NameToLayer("Ground"));
			
			JumpPlatformSensor = Physics2D.Linecast(GS1.position, GS2.position, 1 << LayerMask.NameToLayer("Other"));

			HeadSensor = Physics2D.Linecast(HS.position, HS.position, 1 << LayerMask.NameToLayer("Ground"));
			// Enemy sensors and GroundInfo are refreshed only on ground; in the air EnemySensor is
			// forced false and EnemySensor2 keeps its last value.
			if(Grounded){
				EnemySensor = Physics2D.Linecast(ES.position, ES.position, 1 << LayerMask.NameToLayer("Enemy"));
				EnemySensor2 = Physics2D.Linecast(Foot.position, new Vector2(Foot.position.x,ES.position.y), 1 << LayerMask.NameToLayer("Enemy"));
				Global.GroundInfo = Physics2D.Linecast(GS1.position, GS2.position, 1 << LayerMask.NameToLayer("Ground"));
			}else{
			   EnemySensor = false;
			}
			
			// An enemy found along the foot line overrides the front sensor, so walking is not
			// blocked by an enemy underfoot.
			if(EnemySensor2 == true)
				EnemySensor = false;
			
			// Hang targets are refreshed only while falling or wall sliding outside a jump attack
			// and with CheckHang set; otherwise WallHang and RopeHang keep their values.
			if(CheckHang){
				if(AnimationName("Fall") || AnimationName("WallSlide"))
					if(!AnimationName("JumpAttack"+WeaponsName())){
						WallHang = Physics2D.Linecast(WH1.position, WH2.position, 1 << LayerMask.NameToLayer("WallHang"));
						
						RopeHang = Physics2D.Linecast(WH1.position, WH1.position, 1 << LayerMask.NameToLayer("RopeHang"));
						RopeTarget = Physics2D.Linecast(WH1.position, WH1.position, 1 << LayerMask.NameToLayer("RopeHang"));
					}
								
			}
				
			RopeBlock = Physics2D.Linecast(WH2.position, WH2.position, 1 << LayerMask.NameToLayer("RopeHang"));
			
			if(!WallHang && !RopeHang && !Grounded)
				WallSensor = Physics2D.Linecast(WSS.position, new Vector2(Foot.position.x,WSS.position.y), 1 << LayerMask.NameToLayer("Ground"));
			else
				WallSensor = false;

			// Keyboard keys count only without a joystick, while the axis counts either way. Left
			// is tested after right, so holding both gives -1.
			if(Input.GetKey(Global.GameControl .RightKey ) && !InputX.JoystickConnected || Input.GetAxisRaw("Horizontal") > 0)
				MoveH = 1;
			if(Input.GetKey(Global.GameControl .LeftKey ) && !InputX.JoystickConnected || Input.GetAxisRaw ("Horizontal") < 0)
				MoveH = -1;
			if(Input.GetKeyUp(Global.GameControl .RightKey ) || Input.GetKeyUp(Global.GameControl .LeftKey ))
				if(!InputX.JoystickConnected)
					MoveH = 0;
			if(InputX.JoystickConnected && Input.GetAxisRaw("Horizontal") == 0)
				MoveH = 0;
			
			// Moving right sets scale x to -1 and moving left sets 1; no flip happens while
			// hanging on a wall.
			if(CanMove && !WallHang){
				if(MoveH >0){
					var PlayerScaleX  = -1; //-1 for Right side... 1 for left side
					transform.localScale = new Vector3(PlayerScaleX, transform.localScale.y, transform.localScale.z); //Flip the Direction Of the Player
				}
				if(MoveH <0){
					var PlayerScaleXNeg  = 1;
					transform.localScale = new Vector3(PlayerScaleXNeg, transform.localScale.y, transform.localScale.z); //Flip the Direction Of the Player    
				}
			}
			
			if(Grounded && !WallHang){
				Jump = false;
				JumpAction = false;
			}

			if(Grounded)
				Animator.SetBool("Fall",false);
			else if(!WallHang && !RopeHang)
				Animator.SetBool("Fall",true);
				
		    // On a rope the Move animation needs RopeBlock, matching the half-speed rope movement
		    // in FixedUpdate.
		    if (CanMove && MoveH != 0 && (Grounded || RopeHang && RopeBlock))
			        Animator.SetBool("Move" , true);
		    else if(CanMove)
		    	Animator.SetBool("Move" , false);
			

			
		    // A ground press plays stage 1 only when no combo is running, then each press raises
		    // CountAttack so AttackConcat can chain further stages. An air press is taken only
		    // while rising at 11 or less and off Other platforms: it zeroes velocity, adds 800
		    // upward and plays the jump attack.
		    if(Input.GetKeyDown(Global.GameControl.AttackKey ) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl .JoystickButtonX ))
				if(!SpecialSkill && !Attack && !JumpAction && !WallHang && !RopeHang && !Evade && !Defend)
					if(Global.GameData.PlayerCurrEnergy >= StaminaMinPerc  ||  Global.GameData.PlayerCurrEnergy == 0) //This is the minimum stamina to release an attack
						if(Grounded){
							
							if(CountAttack == 0){
								if(Global.GameData.EquipID != 0)
									Animator.Play("Attack"+WeaponsName()+"1", -1, 0);
								else
									Animator.Play("AttackFist1", -1, 0);
									
									
								Animator.SetBool("Move" , false);
							}
								
							
							CountAttack ++;
							CanMove = false;
							Attack  = true;
							IsInAttack = true;
						} else{
							
							if(Rigidbody2D.velocity.y <= 11 && !JumpPlatformSensor){
								UseStamina(Global.GameData.EquipEnergyUsage);
								
								var ResetX  = 0;
								Rigidbody2D.velocity = new Vector2(ResetX, Rigidbody2D.velocity.y);
								var ResetY  = 0;
								Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x, ResetY);
								Rigidbody2D.AddForce(new Vector2( 0 , 800));
								
								if(Global.GameData.EquipID != 0)
									Animator.Play("JumpAttack"+WeaponsName(), -1, 0);
								else
									Animator.Play("JumpAttackFist", -1, 0);
								JumpAction  = true;
								Attack = true;
								IsInAttack = true;
								IsInJumpAttack = true;
								CanMove = false;
							}
						}
				// Spear and Hammer air attacks hold horizontal speed at zero unless evading.
				if(Global.GameData.Spear ||  Global.GameData.Hammer)
					if(IsInJumpAttack && !Evade){
						var ResetXGS  = 0;
						Rigidbody2D.velocity = new Vector2(ResetXGS, Rigidbody2D.velocity.y);
					}
							
				// Ground attack stages, and a special skill on the ground, stop horizontal drift
				// once EvadeGrounded is false.
				if(!EvadeGrounded)
					if(AnimationName(("Attack"+WeaponsName() +"1")) 	||
					   AnimationName(("Attack"+WeaponsName() +"2")) 	||
					   AnimationName(("Attack"+WeaponsName() +"3")) 	||
					   SpecialSkill && Grounded
					){ //Stoping Attack Leap
						var ResetXEG  = 0;
						Rigidbody2D.velocity = new Vector2(ResetXEG, Rigidbody2D.velocity.y);
					}
						
							
			// Only the Spear and Hammer animators receive the Grounded parameter.
			if(Global.GameData.Spear ||  Global.GameData.Hammer)
				Animator.SetBool("Grounded" , Grounded);
				
			
			// Needs an equipped weapon, SP of at least the skill cost and ground. The state name
			// adds the skill ID, e.g. "SpecialSkillSword2". Evade invulnerability starts here and
			// is ended by SetSkillsPower or ResetMove.
			if(Input.GetKeyDown(Global.GameControl .SkillKey ) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl .JoystickButtonY ))
				if(Global.GameData.EquipID != 0)
					if(!SpecialSkill && !WallHang && !Evade && !Defend && Grounded){
						if(Global.GameData.PlayerCurrSP >= Global.GameData.EquipSPUsage){
							CanMove = false;
 							Global.GameData.PlayerCurrSP -= Global.GameData.EquipSPUsage;
 							Animator.SetBool("Move" , false);
							Animator.Play("SpecialSkill"+WeaponsName()+ Global.GameData.EquipSkillID, -1, 0);
							
							var ResetXS  = 0;
							Rigidbody2D.velocity = new Vector2(ResetXS, Rigidbody2D.velocity.y);
							ResetAttack();
							ImmortalFrameEvade = true;
							SpecialSkill = true;
						}
					}
			
			
			// Holding defend plays the defend state only on entry, zeroes x each frame and adds to
			// CountDeflect, the parry window that Collisions reads. CanMove stays true, but
			// FixedUpdate blocks walking while Defend is set.
			if((Input.GetKey(Global.GameControl .DefendKey ) && !InputX.JoystickConnected || Input.GetAxis(Global.GameControl.JoystickButtonRT) != 0 ||  Input.GetButton (Global.GameControl.JoystickButtonRTButton )) && !Evade && !SpecialSkill && Grounded){
					Animator.SetBool("Move" , false);
					if(!Defend)
						if(Global.GameData.EquipID != 0)
							Animator.Play("Defend"+WeaponsName(), -1, 0);
						else
							Animator.Play("DefendFist", -1, 0);
					var ResetXSF  = 0;
					Rigidbody2D.velocity = new Vector2(ResetXSF, Rigidbody2D.velocity.y);
					
					CountDeflect += Time.deltaTime;
					
					Defend = true;
					CanMove = true;
				} else{
					// Leaving defend replays Idle once and resets the deflect timer.
					if( !Input.GetKey(Global.GameControl .DefendKey )  && !InputX.JoystickConnected || !Input.GetButton(Global.GameControl .JoystickButtonB ) || !Grounded){
						if(Defend)
							Animator.Play("Idle",-1,0);
						Defend = false;
						CountDeflect = 0;
					}
				}
				
				
				
				
			// Jumps are refused at zero or negative energy. A ground jump resets y, adds 1400 and
			// costs 5. A single air jump is allowed while rising at 7 or less and costs 10. A jump
			// from a hang restores gravity 5, adds 1700 and starts the no-regrab window.
			if(Input.GetKeyDown(Global.GameControl .JumpKey ) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl .JoystickButtonA )){ 
			 			if(!JumpAction && !Jump && !SpecialSkill && !Evade && !(Global.GameData.PlayerCurrEnergy <= 0)){
			 				
			 				Animator.SetBool("Move" , false);
							Defend = false;
			 				
			 				if(Grounded){
								if(MovingPlatform != null)
									MovingPlatform.GetComponent<MovingPlatformCollision>().MovingPlatformTouched = false;
								
								var ResetYG  = 0;
								Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x, ResetYG);
								Rigidbody2D.AddForce(new Vector2( 0 , 1400));
							
						 		CanMove = true;
								
								PlayActionSound(6);
								UseStamina (5);
								Animator.Play("Jump", -1, 0);
								ResetAttack();
								DoubleJump = false;
								Jump = true;
								SpawnJumpSmoke();
							}else if(Rigidbody2D.velocity.y <= 7 && !JumpAction && !WallHang && !RopeHang && !JumpPlatformSensor && !DoubleJump){
								
								var Reset  = 0;
								Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x, Reset);
								Rigidbody2D.AddForce(new Vector2( 0 , 1400));

								PlayActionSound(6);
								UseStamina (10);
								Animator.Play("AirJump",-1,0);
								ResetAttack();
								DoubleJump  = true;
								Jump = true;
							}
								
							if(WallHang || RopeHang)
								if(IsHang){
									Rigidbody2D.gravityScale = 5;
					
									Rigidbody2D.AddForce(new Vector2( 0 , 1700));
									
									CanMove = true;
									WallHang = false;
									RopeHang = false;
									IsOnRope = false;
									
									StartCoroutine(FallDownHang());
										
									PlayActionSound(6);
									UseStamina (5);
									Animator.Play("Jump",-1,0);
									ResetAttack();
									DoubleJump = false;
									IsHang = false;
									Jump = true;
								}
								
							}
						}
						
					// Touching ground overhead while airborne and not attacking stops the rise and
					// stuns until EndStun.
					if(!Grounded && HeadSensor && !SpecialSkill && !IsInAttack){
						Animator.Play("HeadHit", ColsionGround); 
						Animator.SetBool("Fall",false);
						var ResetBumpY  = 0;
						Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x, ResetBumpY);
					
						Stun = true;
					}
					
					if(!EvadeGrounded && Evade && !AnimationName("EvadeJump")){ //Stop speed in falling when evade and not on ground
						var ResetXEF  = 0;
						Rigidbody2D.velocity = new Vector2(ResetXEF, Rigidbody2D.velocity.y);
					}
					
					if(!JumpEvadeGrounded && Evade && AnimationName("EvadeJump")){ //Stop speed in falling when evade and not on ground
						var ResetXJEF  = 0;
						Rigidbody2D.velocity = new Vector2(ResetXJEF, Rigidbody2D.velocity.y);
					}
					
					
					// An evade needs ground and energy above zero, and costs none here. A held
					// direction turns the player that way and plays Evade; standing still plays
					// EvadeJump.
					if(!Jump && !Stun && !Evade && !SpecialSkill && Grounded && !(Global.GameData.PlayerCurrEnergy <= 0)){ 
							
							if(Input.GetButtonDown(Global.GameControl.JoystickButtonB ) || Input.GetKeyDown(Global.GameControl .EvadeKey ) && !InputX.JoystickConnected){							 		
								if(MoveH == 1){
									
									var Right  = -1; 
									transform.localScale = new Vector3(Right, transform.localScale.y, transform.localScale.z); //Also allows for flipping the Player´s Direction
								}
								if(MoveH == -1){
									var Left  = 1;
									transform.localScale = new Vector3(Left, transform.localScale.y, transform.localScale.z); 
								}
							
								if(MoveH != 0)
									Animator.Play("Evade", -1, 0);
								else
									Animator.Play("EvadeJump", -1, 0);
									
								Animator.SetBool("Move" , false);
								Defend = false;
								CanMove = false;
								Evade = true;
								ResetAttack();
							}
					}
					
					// On the latch frame (CheckHang still true) it plays the hang, sound and
					// SetHang timer. Every hanging frame it pins velocity and gravity to zero;
					// clearing CheckHang keeps the wall hang latched.
					if(WallHang){
						if(CheckHang){
							Animator.Play("WallHang" , -1 , 0);
							
							PlayActionSound(5);
							
							StartCoroutine(SetHang());
						}
						
						Rigidbody2D.velocity = Vector2.zero;
						Rigidbody2D.gravityScale = 0;
						
						Jump = false;
						CanMove = false;
						CheckHang = false;
						JumpAction = false;
					}

					// Interact, or the stick pushed below -0.6, drops from the wall with gravity
					// restored and the 0.2 s no-regrab window.
					if(Input.GetKeyDown(Global.GameControl.InteractKey ) && !InputX.JoystickConnected || Input.GetAxis("Vertical") < -0.6f)
					if(WallHang && IsHang){
						Rigidbody2D.gravityScale = 5;
						
						Animator.Play("Fall" , -1 , 0);
						CanMove = true;
						WallHang = false;
						DoubleJump = false;
						IsHang = false;
						
						StartCoroutine(FallDownHang());
					}
					
					// The rope latch keeps CanMove, so the player can shift along the rope;
					// velocity is cleared each frame and FixedUpdate sets horizontal speed again.
					if(RopeHang){ 
						if(CheckHang){
							
							Animator.SetBool("Fall" , false);
							Animator.Play("RopeHang" , -1 , 0);
							
							PlayActionSound(5);
							
							Rigidbody2D.gravityScale = 0;
							
							Jump = false;
							CheckHang = false;
							JumpAction = false;
							
							IsOnRope= true;
							StartCoroutine(SetHang());
						}
						
						Rigidbody2D.velocity = Vector2.zero;
					}
					
					if(Input.GetKeyDown(Global.GameControl.InteractKey ) && !InputX.JoystickConnected || Input.GetAxis("Vertical") < -0.6f)
						if(RopeHang && IsHang){
							Rigidbody2D.gravityScale = 5;
					
							Animator.Play("Fall" , -1 , 0);
							
							RopeHang = false;
							
							StartCoroutine(FallDownHang());
							
							IsOnRope = false;
							IsHang = false;
							DoubleJump = false;
						}
					
					// Called every active frame, whatever the player is doing.
					ShortcutItems.GetComponent<ItemsShortcut>().ChangeShortcutContainer();
					
					// Menu, shortcut use and telescope are offered only while standing or walking
					// on ground with no action running. The menu and telescope set Stop and zero
					// horizontal input.
					if(!UseItem && Grounded && !Jump && !Attack && !Defend && !Evade && !SpecialSkill && !Stun)
						if(AnimationName("Idle") || AnimationName("Move")){
							
							if(Input.GetKeyDown(Global.GameControl.MenuKey ) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl .JoystickButtonStart )) {
								Animator.SetBool("Move" , false);
								Animator.SetBool("Menu" , true);
								
								var ResetXM  = 0;
								Rigidbody2D.velocity = new Vector2(ResetXM, Rigidbody2D.velocity.y);
								MoveH = 0;
								
								Camera.main.transform.Find("Menu").gameObject.SetActive(true);
								
								Stop = true;
							}
							ShortcutItems.GetComponent<ItemsShortcut>().ItemUse_Shortcut();

							if(!Stop)
								if(MovingPlatform == null)
									if(!TelescopeHUD.activeSelf)
										if(Input.GetKeyDown(Global.GameControl.TelescopeKey ) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl .JoystickButtonBack )) {
											Animator.SetBool("Move" , false);
											Animator.SetBool("Telescope" , true);
											
											var ResetXTH  = 0;
											Rigidbody2D.velocity = new Vector2(ResetXTH, Rigidbody2D.velocity.y);
											MoveH = 0;
											Stop = true;
										}
						}
						
						// An enemy directly ahead stops horizontal motion unless the player is
						// attacking, defending, evading or in a skill.
						if(EnemySensor && !EnemySensor2 && !Stun && !Attack && !Defend && !Evade && !SpecialSkill){
							var ResetXEnemy  = 0;
							Rigidbody2D.velocity = new Vector2(ResetXEnemy, Rigidbody2D.velocity.y);
						}
						
						// Running out of energy during a grounded attack makes the player weak,
						// and Rest 2 doubles regeneration until EndWeak.
						if(Global.GameData.PlayerCurrEnergy <= 0 && Grounded && Attack)
						{
							Animator.SetBool("Weak" , true);
							Rest = 2;
							Weak = true;
							
							var ResetXWK  = 0;
							Rigidbody2D.velocity = new Vector2(ResetXWK, Rigidbody2D.velocity.y);
						}
		}
		
		// Falling faster than 1 while stopped (not on a platform, no scene change or dialog)
		// closes the menu and telescope, restores the HUD and clears Stop.
		if(Rigidbody2D.velocity.y < -1 && MovingPlatform == null && Stop && !Global.ChangeScene && !Global.DialogActive){
				Animator.SetBool("Menu" , false);
				Animator.SetBool("Telescope" , false);
				
				TelescopeHUD.SetActive(false);
				Camera.main.transform.Find("HUD").gameObject.SetActive(true);
				Camera.main.transform.Find("Menu").gameObject.SetActive(false);
				
				Stop = false;
		}
		
		
		// Fall speed caps: -11 normally, -20 during a jump attack, and -6 while sliding on a wall,
		// which also turns on WallSlide.
		if(Rigidbody2D.velocity.y < -11  && !WallSensor && !AnimationName("JumpAttack"+ WeaponsName())){
			var FallSpeed  = -11;
			Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x, FallSpeed); //limits the fall speed
		}
		
		if(Rigidbody2D.velocity.y < -20  && (AnimationName("JumpAttack"+ WeaponsName()))){
			var FallSpeedAttackF  = -20;
			Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x, FallSpeedAttackF); //limits the fall speed
		}
		
		
		if(Rigidbody2D.velocity.y < -6  && WallSensor && !Grounded &&  !AnimationName("JumpAttack"+ WeaponsName()) && !AnimationName("JumpAttack"+WeaponsName()+"End")){
			var FallSpeedSlif  = -6;
			Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x, FallSpeedSlif); //limits the fall speed
			
			Animator.SetBool("WallSlide", true);
		}
		
		if(!WallSensor)
			Animator.SetBool("WallSlide", false);
		
			// Called every unpaused, living frame; it acts only while PlayerHit is true.
			Collisions(PlayerCollider);
			
		// Setting PlayerDeath here stops both Update and FixedUpdate from the next frame on. The
		// weapon drops with a random 35 to 55 degree tilt toward the facing side; IDs 2, 7 and 10
		// push each child rigidbody separately.
		if(Global.GameData.PlayerCurrHP <= 0){
			Global.PlayerDeath = true;
			Rigidbody2D.gravityScale = 5;
			RopeHang = false;
			IsOnRope = false;
			
			if(Global.GameData.EquipID != 0){
				// WeaponsName is called to refresh WeaponID before indexing WeaponsFall.
				var WeaponName  = WeaponsName();
				GameObject W  = Instantiate(WeaponsFall[WeaponID-1], new Vector2(transform.position.x,transform.position.y+1.5f), Quaternion.identity) as GameObject;
				
				if(transform.localScale.x == 1){
					W.transform.eulerAngles = new Vector3(W.transform.eulerAngles.x, W.transform.eulerAngles.y, Random.Range(35f,55f));
				}else {
					W.transform.eulerAngles = new Vector3(W.transform.eulerAngles.x, W.transform.eulerAngles.y, -Random.Range(35f,55f));
				}
				
				if(WeaponID == 2 || WeaponID == 7 || WeaponID == 10)
					for (int i  = 0; i < W.transform.childCount;i++) {
						W.transform.GetChild(i).GetComponent<Rigidbody2D>().AddForce(new Vector2(0, Random.Range(150f, 400f)));
					}
				else
					W.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, Random.Range(150f, 400f)));
			}
			
			Animator.Play("Death", -1, 0);
			Camera.main.transform.GetComponent<MainCamera>().IsFollowPlayer = false;
				
			Camera.main.transform.Find("HUD").gameObject.SetActive(false);
			Camera.main.transform.Find("Menu").gameObject.SetActive(false);
			Camera.main.transform.Find("BurgleMiniGame").gameObject.SetActive(false);
			TelescopeHUD.SetActive(false);
			Camera.main.transform.Find("PlayerDefeated").gameObject.SetActive(true);
		}
		
		// The respawn point used by FallInDeathTerrian is saved only when both ground ends touch
		// Ground, not SpecialGround, while free and alive.
		if(G1 && G2 && !SpecialGrounded && !Global.PlayerDeath && !Stop){
			Global.GameData.PlayerScaleX = (int)transform.localScale.x;
			Global.GameData.PlayerPosX 	 = transform.position.x;
			Global.GameData.PlayerPosY 	 = transform.position.y;
		}
	}
} //End Void Update

	//All the physics updates stays here!
	public virtual  void  FixedUpdate () {
	// Walking speed is MoveH × PlayerSPD × fixedDeltaTime: PlayerSPD 300 at 0.02 s gives 6, or 3
	// on a rope where RopeBlock is true. Any blocking flag zeroes MoveH, so input must be read
	// again.
	if(!Global.Pause && !Global.PlayerDeath){
		if(CanMove && !Stop && !Defend && !Stun && !EnemySensor && !UseItem && !Weak){
		   if(!IsOnRope) 
				Rigidbody2D.velocity = new Vector2(MoveH * Global.PlayerSPD * Time.fixedDeltaTime , Rigidbody2D.velocity.y);
			else if (RopeBlock)
				Rigidbody2D.velocity = new Vector2(MoveH * Global.PlayerSPD/2 * Time.fixedDeltaTime , Rigidbody2D.velocity.y);
		}else
			MoveH = 0;
	}
	} //End Void FixedUpdate
	
	/// <summary>
	/// Handles a hit flagged by PlayerHit, using the collider's tag. An EnemyAttack is blocked,
	/// deflected or taken as damage; a Trap deals a share of max HP. Either path clears PlayerHit.
	/// </summary>
	public virtual void  Collisions ( Collider2D coll  //------------------------ For using 2D colliders and triggers
	){
		if(PlayerHit == true && coll.gameObject.tag == "EnemyAttack"){
	
			EnemyDMG Enemy  = coll.gameObject.GetComponent<EnemyDMG>();
			
			// 2 for a strong enemy attack; it doubles the block and hit knockback and the screen
			// shake, and enlarges the hit effect.
			float StrongAttack = 1;
			
			if(Enemy != null && Enemy.StrongAttack)
				StrongAttack = 2;
			
			// Energy cost of blocking after parry absorption: EnergyDMG 40 with 25 percent
			// absorption costs 40 − 10 = 30.
			int Energike  = (int)(Enemy.EnergyDMG - (Enemy.EnergyDMG * Global.GameData.EquipParryAbsorption / 100));
			
			float AuxPerc  = 1;
			
			if( Defend && !AnimationName("DefendHit"+WeaponsName())){
					// Facing the attacker means being left of it with scale x below 0, or right of
					// it with scale x above 0.
					if( transform.position.x < coll.transform.position.x && transform.localScale.x < 0 ||  transform.position.x > coll.transform.position.x && transform.localScale.x > 0){
						// When energy cannot cover the block, AuxPerc is the uncovered share: a
						// cost of 30 with 12 energy gives (18 × 100 / 30) / 100 = 0.6. Energy ends
						// at -18, so the damage path below runs at 60 percent.
						if(Global.GameData.PlayerCurrEnergy - Energike < 0)
							AuxPerc = ((Energike - Global.GameData.PlayerCurrEnergy)*100/Energike)/100;
						
						Global.GameData.PlayerCurrEnergy -= Energike;
					}
			}
				
				
			// The guard holds only while energy is still above zero after the cost.
			if(Defend && (transform.position.x < coll.transform.position.x && transform.localScale.x < 0 ||  transform.position.x > coll.transform.position.x && transform.localScale.x > 0) && Global.GameData.PlayerCurrEnergy > 0){
						
						if(!AnimationName("DefendHit"+WeaponsName()) || !AnimationName("DefendHitFist")){
							PlayActionSound(7);
							
							// A block within the first 0.1 s of defending sends
							// DeflectedAttackByPlayer to the attacker's parent; otherwise the
							// player is pushed back by 2000, or 4000 for a strong attack.
							if(CountDeflect <= .1f && coll.transform.parent != null)
								coll.transform.parent.SendMessage("DeflectedAttackByPlayer", SendMessageOptions.DontRequireReceiver);
							else
								ApplyHitForce(2000 * StrongAttack,0,coll.transform);
							
						if(Global.GameData.EquipID != 0)
							Animator.Play("DefendHit"+WeaponsName(), -1, 0);
						else
							Animator.Play("DefendHitFist", -1, 0);
						}
			} else {
								if(Enemy != null)
									if(!ImmortalFrameEvade || Enemy.NoEvadeAttack){
										if(Global.GameData.IllusionIsSummoned && Global.GameData.IllusionEquipID != 0)
											Global.GameData.IllusionActiveHP = Global.GameData.IllusionActiveHP - Global.GameData.IllusionActiveDMGLink;
										
										int DMGE  	 = Enemy.DMG;
										int DMGF  	 = Enemy.FireDMG;
										
										// Each part is reduced by its absorption percent: 50
										// damage with 20 + 10 percent becomes 50 − 15 = 35. Both
										// parts are then scaled by AuxPerc.
										if(DMGE > 0)
											DMGE = (int)(DMGE - ((DMGE*(Global.GameData.PlayerDmgAbsorb + Global.GameData.EffectDmgAbsorb)) /100));
										
										if(DMGF > 0)
											DMGF = (int)(DMGF - ((DMGF*(Global.GameData.PlayerFireDmgAbsorb + Global.GameData.EffectFireAbsorb)) /100));
									
										GameObject DMGL  = (Instantiate(DMGBanner, new Vector2 (transform.position.x, Foot.position.y + 0.5f), Quaternion.identity) as GameObject);
										DMGL.GetComponent<Damage>().SetColor(new Color32(255,0,0,255));
										DMGL.GetComponent<Damage>().DMG				= (int)((DMGE+DMGF)*AuxPerc);
										
											Global.GameData.PlayerCurrHP = (int)(Global.GameData.PlayerCurrHP - (DMGE+DMGF)*AuxPerc);
												
											// Poison, burn, blind and doom build up only while
											// that status is not already active and no matching
											// immunity is set.
											if(!Global.GameData.EffectPBBImmunity){
												if(Enemy.PoisonDMG > 0)
													if(!Global.GameData.Poison)
													Global.GameData.PoisonValue += Enemy.PoisonDMG;
												
												if(Enemy.BurnDMG > 0)
													if(!Global.GameData.Burn)
													Global.GameData.BurnValue += Enemy.BurnDMG;
												
												if(Enemy.BlindDMG > 0)
													if(!Global.GameData.Blind)
													Global.GameData.BlindValue += Enemy.BlindDMG;
											}
												
											if(!Global.GameData.EffectDoomImmunity)
												if(Enemy.DoomDMG > 0)
													if(!Global.GameData.Doom)
													Global.GameData.DoomValue += Enemy.DoomDMG;
												
										GameObject HIT  = (Instantiate(HitEffect, new Vector3 (Foot.position.x, Foot.position.y+Random.Range(.5f,.8f), -.2f), Quaternion.identity) as GameObject);
										
										HIT.transform.localScale = new Vector2(1.2f,1.2f);
										
										if(StrongAttack == 2)
											HIT.transform.localScale = new Vector2(1.6f,1.6f);
										
										// && binds first: a free player not attacking is
										// staggered, and an attacking one only when
										// EquipATKStability is at most the enemy's
										// StabilityBreaker (3 against 5 staggers, 6 does not).
										if(!Jump && !Stun && !UseItem && !SpecialSkill && !IsInAttack || Global.GameData.EquipATKStability <= Enemy.StabilityBreaker && IsInAttack){
											if(!Stop && Global.GameData.PlayerCurrHP > 0){
												
												ApplyHitForce(300 * StrongAttack,400,coll.transform);
												
												if(!Grounded){
													var ResetYFH  = 0;
													Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x, ResetYFH);
												}
												
												Animator.SetBool("Move" , false);
												Animator.SetBool("Fall" , false);
												EndWeak();
												Animator.Play("Stun",-1,0);
												Stun = true;
												Defend = false;
												Evade = false;

												// Being hit off a wall or rope restores gravity and
												// releases the hang.
												if(WallHang || RopeHang){
													Rigidbody2D.gravityScale = 5;
													IsHang = false;
													CheckHang   = true;
													WallHang    = false;
													RopeHang    = false;
													IsOnRope    = false;
												}
											}
											Camera.main.GetComponent<MainCamera>().Shaking(20 * StrongAttack);
										}
											
									
									
										//Not on the defend and not immortal
										StartCoroutine(ImmortalAfterHit());
									
										PlayHitSound(Random.Range(0,3), 0.7f);
									}
			}
			
			// Cleared even when the hit was ignored, so a single flag is consumed once.
			PlayerHit = false;
		}
		
		if(PlayerHit == true){
			
			if(coll.gameObject.tag == "Trap"){
				
				TrapDamage Trap  = coll.gameObject.GetComponent<TrapDamage>();
				
				// Trap damage is a percent of max HP: DMG 10 with max 150 gives 1500 / 100 = 15.
				Global.GameData.PlayerCurrHP -= Trap.DMG*Global.GameData.PlayerMaxHP/100;
				
				
				GameObject GDL2  = (Instantiate(DMGBanner, new Vector2 (transform.position.x, Foot.position.y + 0.5f), Quaternion.identity) as GameObject);

				GDL2.GetComponent<Damage>().SetColor(new Color32(255,0,0,255));
				GDL2.GetComponent<Damage>().DMG				= Trap.DMG*Global.GameData.PlayerMaxHP/100;
				
				//Not on the defend and not immortal
					Transform Hit	= coll.transform.Find("Center"); //we use a transform to set the center of the critter for accuracy in applying hit and so on :)
									
					// Traps stun and knock back unless the player is stopped, already stunned,
					// using an item or in a skill; the blink, sound and shake happen in every
					// case.
					if(!Stop && !Stun && !UseItem && !SpecialSkill){
						Animator.Play("Stun",-1,0);
						Animator.SetBool("Move" , false);
						Animator.SetBool("Fall" , false);
						Stun = true;
						Defend = false;
						Evade = false;
						EndWeak();
						
						if(WallHang || RopeHang){
							Rigidbody2D.gravityScale = 5;
							CheckHang   = true;
							WallHang    = false;
							RopeHang    = false;
							IsOnRope    = false;
						}
						
						var ResetXTrap  = 0;
						Rigidbody2D.velocity = new Vector2(ResetXTrap, Rigidbody2D.velocity.y);
						
						if(!Grounded){ //this is to stop the player from staying in the air O.o
							var ResetFTrap  = 0;
							Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x, ResetFTrap);
						}
						
						ApplyHitForce(400,400,Hit);
					}
							
					StartCoroutine(ImmortalAfterHit());
						
					PlayHitSound(Random.Range(0,3), 0.7f);
					
					Camera.main.GetComponent<MainCamera>().Shaking(30);
					
					PlayerHit = false;
			}
		}
	} //End Void Collisions
}
