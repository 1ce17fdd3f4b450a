/*
 * A result popup opened after a successful craft. GetItemInfo looks up its children and shows the
 * crafted item's icon and name with the amount made. Update spins three light transforms at
 * different speeds and closes the popup, with sound 6, on any key press.
 */
using System;
using UnityEngine;

[Serializable]
public class AlchemyItemsShow : MonoBehaviour
{
	    private GameSystem GameSystem;
	    private SpriteRenderer Icon;
	    private TextMesh ItemName;

	    public Transform[] Lights;

	    public GameObject MenuSoundEffect;

	public AlchemyItemsShow() {}

	public virtual void OnDisable() {
		gameObject.SetActive(false);
	}

	public virtual void Close() {
		MenuSoundEffect.SendMessage("PlayAudio", 6);
		gameObject.SetActive(false);
	}

	public virtual void GetItemInfo(int CraftItem, int ID) {
		ItemName = ((TextMesh)(transform.Find("Name").GetComponent(typeof(TextMesh))));
		Icon = ((SpriteRenderer)(transform.Find("ItemIcon").GetComponent(typeof(SpriteRenderer))));
		GameSystem = ((GameSystem)(Camera.main.transform.Find("GameSystem").GetComponent(typeof(GameSystem))));
		Icon.sprite = GameSystem.ItemIconDesc[(CraftItem - 1)];
		// Crafting 3 units shows the item name followed by " (+3)".
		ItemName.text = GameSystem.ItemNames[(CraftItem - 1)] + " (+" + Convert.ToString(ID) + ")";
	}

	public virtual void Update() {
		// The three lights turn at 50, -150 and 110 degrees per second around z.
		Lights[0].Rotate(new Vector3(0, 0, 50 * Time.deltaTime));
		Lights[1].Rotate(new Vector3(0, 0, -150 * Time.deltaTime));
		Lights[2].Rotate(new Vector3(0, 0, 110 * Time.deltaTime));
		if (Input.anyKeyDown)
		{
			Close();
		}
	}

	public virtual void Main() {
	}
}
