/*
 * Controls a health pickup that heals a random 8 to 12 HP, since the int Random.Range excludes 13.
 * After a 0.1 s delay it can be collected. Once it rests within one unit of the player, it turns
 * kinematic and homes toward a point 0.5 above them at 15 units per second. When it overlaps the
 * player's trigger with no vertical speed, it spawns a green number banner, turns on the player's
 * life effect, adds the HP and destroys itself. A bonfire activation also removes it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LifeBall : MonoBehaviour {
	
	GameObject Player;		
	GlobalVar Global;		
	
	Rigidbody2D Rigidbody2D;


	/// <summary>
	/// Rolled once in Start, so the banner and the heal always show the same number.
	/// </summary>
	int RandHP;			
	
	bool FollowPlayer;
	bool PickUp;			
	bool CanPick;			
	
	public GameObject HPBanner;	
	GameObject Effect;		

	public IEnumerator Start () {
		
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		Player = GameObject.Find("Player");	
		Effect = Player.transform.Find("LifeEffect").gameObject;

		Rigidbody2D = GetComponent<Rigidbody2D>();

		RandHP = Random.Range(8,13);
		yield return new WaitForSeconds(0.1f);
		CanPick = true;

	}	
	public void Update () {

		//如果可以被拾取
		if (CanPick) {

			//偵測到玩家.在地上和不為死亡狀態時
			if (PickUp && Rigidbody2D.velocity.y == 0 && !Global.PlayerDeath) {

				//顯示HP上升訊號
				GameObject Clone = (GameObject)Instantiate(HPBanner,new Vector2(Player.transform.position.x + Random.Range(-0.5f,0.5f),
				                                                                Player.transform.position.y + Random.Range(0.1f,0.6f)),Quaternion.identity);	
				
				//設定顏色
				Clone.GetComponent<Damage>().SetColor(new Color32(103,255,103,255));

				//設定數字
				Clone.GetComponent<Damage>().DMG = RandHP;

				//設定大小
				Clone.transform.localScale = new Vector2(0.8f,0.8f);

				//開啟光效
				Effect.SetActive(true);

				//增加HP
				Global.GameData.PlayerCurrHP += RandHP;		

				//刪除自己
				Destroy(gameObject);
			}

			//如果玩家靠近
			if (Vector2.Distance(Player.transform.position, transform.position) <= 1 && !FollowPlayer) {

				//如果石頭靜止不動
				if (Rigidbody2D.velocity.y == 0) {
					
					Rigidbody2D.isKinematic = true;	//取消鋼體
					FollowPlayer = true;			//跟隨玩家
					
				}
				
			}
			
			//如果跟隨玩家
			if (FollowPlayer) {
				
				//移動向玩家
				transform.position = Vector3.MoveTowards(transform.position,new Vector3(Player.transform.position.x, 
				                                                                        Player.transform.position.y + 
				                                                                        0.5f,transform.position.z),
				                                                                        15 * Time.deltaTime);
			}
		}

		//如果沒有偵測到玩家 而且 水晶不是跟隨狀態
		if (!PickUp && Rigidbody2D.velocity.y == 0 && !FollowPlayer) {
			// Stops sideways sliding once the ball has settled, but not while homing, where the
			// position is set directly.
			int Zero = 0;
			Rigidbody2D.velocity = new Vector2(Zero,Rigidbody2D.velocity.y);
		}	

		//如果篝火被啟動
		if (Global.BonFireActive) {
			Destroy(gameObject);		//刪除自己
		}		
		
	}

	//如果偵測到玩家
	public void OnTriggerEnter2D(Collider2D coll) {
		if(coll.gameObject.tag == "PlayerCollider"){
			PickUp = true;
		}
	}

	//如果沒有偵測到玩家
	public void OnTriggerExit2D(Collider2D coll) {
		if(coll.gameObject.tag == "PlayerCollider"){
			PickUp = false;
		}
	}
}
