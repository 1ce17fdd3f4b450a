/*
 * Drives a dropped inventory item. It pops out with a random upward push and becomes collectable
 * after a short delay. Once it comes to rest it turns on its Light child, and if the player is
 * within one unit while the stack has room, it turns kinematic and slides toward them. Touching
 * the player's trigger with no vertical speed adds one to the item or material count and logs it,
 * then the object destroys itself. A bonfire activation or a DeathTerrian trigger removes it
 * without adding anything.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ItemsDrop : MonoBehaviour {

	
	GlobalVar Global;			
	GameSystem GameSystem;	

	GameObject Player;			
	Rigidbody2D Rigidbody2D;	
	Collider2D Collider2D;		

	GameObject DropLight;		

	bool PickUp;				
	GameObject ItemsLog;		
	ItemsLogSystem ItemsLogScript;

	Sprite ItemImage;			
	string ItemText;			

	public bool ConsumableItem;	
	public bool MaterialItem;	

	/// <summary>
	/// Used 1-based: ItemID 1 reads index 0 of the quantity and name arrays, so an ItemID of 0
	/// would index -1.
	/// </summary>
	public int ItemID;			

	public Color32 TextColor;	

	bool CanPick;				
	bool MoveToPlayer;			

	public ItemsDrop () {
		ItemText = "";
	}
	
	/// <summary>
	/// Runs as a coroutine. The int Random.Range calls exclude their upper bound, so the push is
	/// -100 to 99 sideways and 250 to 299 upward. Pickup stays blocked for 0.1 s, so the item is
	/// not grabbed as it spawns.
	/// </summary>
	public IEnumerator Start () {

		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		this.GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();

		Player = GameObject.Find("Player");
		Rigidbody2D = GetComponent<Rigidbody2D>();
		Collider2D = GetComponent<Collider2D>();

		DropLight = transform.Find("Light").gameObject;


		ItemsLog = Camera.main.transform.Find("HUD").Find("ItemsLogSystem").gameObject;
		ItemsLogScript = ItemsLog.GetComponent<ItemsLogSystem>();
		ItemImage = GetComponent<SpriteRenderer>().sprite;

		Rigidbody2D.AddForce(new Vector2( Random.Range(-100,100), Random.Range(250,300) ));	

		yield return new WaitForSeconds(0.1f);
		CanPick = true;
			

	}

	/// <summary>
	/// The caps are 99 for consumables and 999 for materials. With 98 held, the count becomes 99
	/// and the text reads "+name (99)"; at the cap nothing changes and the object stays in the
	/// world.
	/// </summary>
	public void ObtainItems () {
		
		//物品欄裡為消耗品
		if (ConsumableItem && Global.GameData.ItemQuantity[ItemID - 1] < 99) {

			Global.GameData.ItemQuantity[ItemID - 1] += 1;
			ItemText = "+" + GameSystem.ItemNames[ItemID - 1] + " (" + Global.GameData.ItemQuantity[ItemID - 1] + ")";
			Remove();

		}

		//物品欄裡為材料
		if (MaterialItem && Global.GameData.MaterialQuantity[ItemID - 1] < 999) {
			
			Global.GameData.MaterialQuantity[ItemID - 1] += 1;
			ItemText = "+" + GameSystem.MaterialNames[ItemID - 1] + " (" + Global.GameData.MaterialQuantity[ItemID - 1] + ")";
			Remove();
		}
	}

	public bool CheckQuantity () {
		return (ConsumableItem && Global.GameData.ItemQuantity[ItemID - 1] < 99) || (MaterialItem && Global.GameData.MaterialQuantity[ItemID - 1] < 999);
	}
	
	//撿到道具後的效果
	public void Remove () {

		//物品顯示
		if (ItemsLog.activeSelf) {
			
			ItemsLogScript.AddItem(ItemImage, ItemText, TextColor);
			ItemsLogScript.SpawnItemLog();

		}

		//關閉光
		DropLight.SetActive(false);
		//刪除自己
		Destroy(gameObject);
	}

	public void Update () {

		//當道具靜止不動
		if (Rigidbody2D.velocity == Vector2.zero && CanPick && !MoveToPlayer) {
			
			//打開光
			DropLight.SetActive(true);

			if (Vector2.Distance(Player.transform.position, transform.position) <= 1 && CheckQuantity() == true) {

				//取消鋼體
				Rigidbody2D.isKinematic = true;

				DropLight.SetActive(false);		//關閉光

				MoveToPlayer = true;			//移動向玩家
				
			}
		}

		if (PickUp) {

			//偵測到玩家.在地上和不為死亡狀態時
			if (Rigidbody2D.velocity.y == 0 && !Global.PlayerDeath) {
				//執行
				ObtainItems();
			}
			
		}

		//如果移動速度歸零
		if (!PickUp) {
			
			if (Rigidbody2D.velocity.y == 0 && !MoveToPlayer) {
				int Zero = 0;
				Rigidbody2D.velocity = new Vector2(Zero,Rigidbody2D.velocity.y);
			}
			
		}	

		//當玩家沒有死亡時
		if (!Global.PlayerDeath) {
			
			if (MoveToPlayer) {
				
				if (CheckQuantity() == true) {
					transform.position = Vector3.MoveTowards(transform.position,new Vector3(Player.transform.position.x, 
					                                                                         Player.transform.position.y + 
					                                                                         0.5f,transform.position.z),15 * Time.deltaTime);
				}
				else {
					
					Rigidbody2D.isKinematic = false;	//關閉鋼體
					MoveToPlayer = false;				//關閉移動
				}
			}
		}

		//如果篝火被啟動
		if (Global.BonFireActive) {
			Destroy(gameObject);		//刪除自己
		}
		
	}

	public void OnTriggerEnter2D (Collider2D coll) {
		if (coll.gameObject.tag == "PlayerCollider") {
			PickUp = true;
		}

		if (coll.gameObject.tag == "DeathTerrian") {
			Destroy(gameObject);
		}
	}

	public void OnTriggerExit2D (Collider2D coll) {
		if (coll.gameObject.tag == "PlayerCollider") {
			PickUp = false;
		}
	}

}
