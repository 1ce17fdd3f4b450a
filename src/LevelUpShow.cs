/*
 * Shows the player's level when enabled and spins three light transforms each frame at different
 * speeds. On any key press it plays menu sound 6 and hides itself.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelUpShow : MonoBehaviour {
	private GlobalVar Global;
	private TextMesh Desc;
	
	public Transform[] Lights;
	
	public GameObject MenuSoundEffect;

	public virtual void OnEnable (){
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		Desc = transform.Find("Desc").GetComponent<TextMesh>();
		// The text is rebuilt each time the object is enabled, so it reflects the level at that
		// moment.
		Desc.text = "Percival LV " + Global.GameData.PlayerLV.ToString();
	}
	
	public virtual void Close (){
		MenuSoundEffect.SendMessage("PlayAudio", 6);
		gameObject.SetActive(false);
	}
	
	public virtual void Update (){
		// Lights needs at least three entries. Speeds are in degrees per second, so Lights[1]
		// turns the opposite way, three times faster than Lights[0].
		Lights[0].Rotate(new Vector3(0, 0, 50 * Time.deltaTime));
		Lights[1].Rotate(new Vector3(0, 0, -150 * Time.deltaTime));
		Lights[2].Rotate(new Vector3(0, 0, 110 * Time.deltaTime));
		
		if(Input.anyKeyDown) Close();
	}

	public void Main(){}
}
