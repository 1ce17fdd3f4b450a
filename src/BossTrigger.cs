/*
 * Starts a boss fight when the player's collider enters this trigger. Start caches the shared
 * state, player, dialog UI and camera audio, then after a frame either enables the collider or
 * destroys itself if no boss is set. Entry activates the blockers and boss and runs a timed
 * cutscene, and Update then swaps the music until the boss dies.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BossTrigger : MonoBehaviour {
	
	GlobalVar Global;
	PlayerControl PlayerControl;
	DialogUI DialogUI;
	
	public GameObject Boss;
	public GameObject[] EnemyBlock;
	public float VideoDuration;
	public AudioClip BossMusic;
	public AudioClip AreaMusic;
	
	AudioSource Audio;
	
	bool Touched;
	/// <summary>
	/// Cleared after the first fade finishes, so the boss track starts once instead of fading again
	/// every frame.
	/// </summary>
	bool CanFadeMusic = true;
	
	Animator BossAniamtor;
	public bool StartVideo;
	
	IEnumerator Start(){
		
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		PlayerControl = GameObject.Find("Player").GetComponent<PlayerControl>();
		DialogUI = Camera.main.transform.Find("DialogUI").GetComponent<DialogUI>();
		Audio = Camera.main.GetComponent<AudioSource>();
		
		if(Boss != null){
			BossAniamtor = Boss.GetComponent<Animator>();
		}
		
		yield return new WaitForEndOfFrame();
		
		if(Boss == null){
			Destroy(gameObject);
		}
		else {
			GetComponent<Collider2D>().enabled = true;
		}
	}
	
	void Update(){
		
		if(Touched == true){
			if(!BossAniamtor.GetBool("Death")){
				MusicFadeAndChange(BossMusic);
			}
			else {
				MusicFadeAndChangeAfterBossDeath(AreaMusic);
			
			}
			
			if(Global.DialogActive == true){
				// While the cutscene holds the player, zero vertical speed means landed, so Fall
				// is cleared.
				if(PlayerControl.Rigidbody2D.velocity.y == 0){
					PlayerControl.Animator.SetBool("Fall", false);
				}
			}
		}
	}
	
	void MusicFadeAndChange(AudioClip Music){
		if(CanFadeMusic == true){
			
			// Volume drops by 1 every 1.5 seconds, so from full volume the switch comes after
			// about 1.5 seconds.
			Audio.volume -= Time.deltaTime / 1.5f;
			
			if(Audio.volume <= 0){
				Audio.volume = 1;
				Audio.clip = Music;
				Audio.Play();
				CanFadeMusic = false;
			}
		}
	}
	
	void MusicFadeAndChangeAfterBossDeath(AudioClip Music){
		
		Audio.volume -= Time.deltaTime / 1.5f;
		
		if(Audio.volume <= 0){
			Audio.volume = 1;
			Audio.clip = Music;
			Audio.Play();
			// Removing this component stops the Update checks.
			Destroy(this);
		}
	}
	
	IEnumerator OnTriggerEnter2D(Collider2D coll){
		
		if(coll.gameObject.tag == "PlayerCollider"){
			
			Touched = true;
			// Disabled at once so the trigger fires a single time.
			GetComponent<Collider2D>().enabled = false;
			
			for(var i = 0; i < EnemyBlock.Length; i++){
				EnemyBlock[i].SetActive(true);
			}
			
			Boss.SetActive(true);
			
			Camera.main.transform.Find("HUD").gameObject.SetActive(false);
			
			Global.DialogActive = true;
			DialogUI.ShowBars(0.3f, false);
			
			StartVideo = true;
			
			PlayerControl.Stop = true;
			
			// Keeps vertical speed so a player in mid-jump still falls while frozen.
			PlayerControl.Rigidbody2D.velocity = new Vector2(0, PlayerControl.Rigidbody2D.velocity.y);
			PlayerControl.Animator.SetBool("Move", false);
			
			yield return new WaitForSeconds(VideoDuration);
			
			DialogUI.HideBars(0.3f);
			
			yield return new WaitForSeconds(0.3f);
			
			Camera.main.transform.Find("HUD").gameObject.SetActive(true);
			
			Global.DialogActive = false;
			
			StartVideo = false;
			
			PlayerControl.Stop = false;
		}
	}
}
