/*
 * Runs one slot of the seed window: while the window's counter equals this slot's ID it lights up,
 * moves the cursor and shows its seed's name, and on confirm with seeds in stock it uses one up,
 * spawns a plant at the window's vase and closes the window.
 */
using UnityEngine;

[System.Serializable]
public class SeedButton : MonoBehaviour
{
	public int ID = 0;
	public int SeedID = 0;
	public GameObject[] LootPlants;
	/// <summary>
	/// LootPlants entry to spawn; reset to 0 on each enable and re-rolled only for SeedID 37.
	/// </summary>
	int Index=0;
	public Transform Cursor;
	private GlobalVar Global;
	private GameSystem GameSystem;
	private SeedsWindow SeedsWindow;
	private GameObject Light;
	private TextMesh Name;
	private SpriteRenderer Icon;
	private TextMesh Quantity;
	/// <summary>
	/// Set after the first enable so the lookups run once; the display refresh below still runs on
	/// every enable.
	/// </summary>
	private bool Check = false;
	public virtual void  OnEnable (){
		if (!Check) {
			Global = GameObject.Find ("GlobalVar").GetComponent<GlobalVar> ();
			GameSystem = Camera.main.transform.Find ("GameSystem").GetComponent<GameSystem> ();
			SeedsWindow = transform.parent.parent.GetComponent<SeedsWindow> ();
			Icon = transform.Find ("Icon").GetComponent<SpriteRenderer> ();
			Quantity = transform.Find ("Quantity").GetComponent<TextMesh> ();
			Light = transform.Find ("Light").gameObject;
			Name = transform.parent.parent.Find ("Name").GetComponent<TextMesh> ();
			Check = true;
		}
		// MaterialQuantity is zero-based while SeedID starts at 1, hence SeedID - 1 wherever the
		// material arrays are read.
		if (Global.GameData.MaterialQuantity [SeedID - 1] > 0) {
			Icon.color = new Color32 ((byte)255, (byte)255, (byte)255, (byte)255);
			Quantity.text = Global.GameData.MaterialQuantity [SeedID - 1].ToString ();
		} else {
			Icon.color = new Color32 ((byte)0, (byte)0, (byte)0, (byte)100);
			Quantity.text = string.Empty;
		}
		Index = 0;
	}
	public virtual void  OnDisable (){
		if (SeedID - 1 == 33)
			Name.text = GameSystem.MaterialNames [33];
	}
	public virtual void  SpawnPlant (){
		//Set random plant id
		if (SeedID == 37) {
			// Random.Range with ints excludes the upper bound, so Chance is 1 to 100 and the bands
			// give 26, 32, 26, 6 and 10 percent; for example 60 falls in 59 to 84 and picks Index
			// 2.
			int Chance = Random.Range (1, 101);
			if (Chance <= 26)
				Index = 0;
			if (Chance > 26 && Chance <= 58)
				Index = 1;
			if (Chance > 58 && Chance <= 84)
				Index = 2;
			if (Chance > 84 && Chance <= 90)
				Index = 3;
			if (Chance > 90 && Chance <= 100)
				Index = 4;
		}
		//Spawn plant
		GameObject NewPlant = (GameObject)Instantiate (LootPlants [Index], SeedsWindow.Vase.transform.Find ("Point").position, Quaternion.identity);
		NewPlant.GetComponent<ItemsLoot> ().IsSpawned = true;
		//Remove Seed
		Global.GameData.MaterialQuantity [SeedID - 1] = Global.GameData.MaterialQuantity [SeedID - 1] - 1;
		SeedsWindow.Vase.GetComponent<Vases> ().SpawnedPlant = NewPlant;
		//Play Speffect
		Instantiate (SeedsWindow.Vase.GetComponent<Vases> ().SpawnEffect, SeedsWindow.Vase.transform.Find ("Point").position, Quaternion.identity);
		SeedsWindow.Vase.GetComponent<AudioSource> ().Play ();

	}
	public virtual void  Update (){
		if (SeedsWindow.IDCount == ID && SeedsWindow.CanPress) {
			Light.SetActive (true);
			// The cursor keeps its own y and z and sits 0.6 units left of this slot.
			Cursor.transform.localPosition = new Vector3 ((transform.localPosition.x - 0.6f), Cursor.transform.localPosition.y, Cursor.transform.localPosition.z);
			Name.text = GameSystem.MaterialNames [SeedID - 1];
			// && binds tighter than ||, so this is the keyboard Confirm key with no joystick, or
			// joystick button A.
			if (Input.GetKeyDown (Global.GameControl.Confirm) && !InputX.JoystickConnected || Input.GetButtonDown (Global.GameControl.JoystickButtonA)) 
				if (Global.GameData.MaterialQuantity [SeedID - 1] > 0) {
					SeedsWindow.MenuSoundEffect.SendMessage ("PlayAudio", 1);
					SpawnPlant ();
					StartCoroutine (SeedsWindow.Close ());
				} else
					SeedsWindow.MenuSoundEffect.SendMessage ("PlayAudio", 0);

		} else
			Light.SetActive (false);
	}
}
