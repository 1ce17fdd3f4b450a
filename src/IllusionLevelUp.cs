/*
 * Shows a level-up popup for one illusion: GetIllusionInfo fills its icon and "name LV n" text,
 * Update spins three light sprites at different speeds, and any key press closes it with a sound.
 */
using UnityEngine;

[System.Serializable]
public class IllusionLevelUp : MonoBehaviour
{
	private GlobalVar Global;
	private GameSystem GameSystem;
	private SpriteRenderer Icon;
	private TextMesh Desc;
	public Transform[] Lights;
	public Sprite[] IllisionSprite;
	public GameObject MenuSoundEffect;
	/// <summary>
	/// IllusionID is 1-based and indexes the sprite, name and level arrays at IllusionID-1, so 1
	/// picks the first entry.
	/// </summary>
	public void  GetIllusionInfo ( int IllusionID ){
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		Desc = transform.Find("Desc").GetComponent<TextMesh>();
		Icon = transform.Find("Icon").GetComponent<SpriteRenderer>();
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		Icon.sprite = IllisionSprite[IllusionID-1];
		Desc.text = GameSystem.IllusionName[IllusionID-1]+" LV "+Global.GameData.IllusionLV[IllusionID-1];
	}

	void  Close (){
		MenuSoundEffect.SendMessage("PlayAudio",6);
		gameObject.SetActive(false);
	}

	void  Update (){
		Lights[0].Rotate(new Vector3(0,0,50*Time.deltaTime));
		Lights[1].Rotate(new Vector3(0,0,-150*Time.deltaTime));
		Lights[2].Rotate(new Vector3(0,0,110*Time.deltaTime));
		if(Input.anyKeyDown){
			Close();
		}
	}
	void  Main (){}
}
