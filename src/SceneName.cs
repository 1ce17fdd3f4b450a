/*
 * Shows the area title on entering a scene. Start sets the name and subtitle from GameSystem's
 * tables for four known scene names. Update fades them and a background in, holds them, fades them
 * out and then deactivates the object.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneName : MonoBehaviour
{
	private GameSystem GameSystem;
	private TextMesh Name;
	private TextMesh SubName;
	private SpriteRenderer BG;
	public float Sec = 2.5f;
	private float Count;
	public virtual void Start ()
	{
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		Name = transform.Find("Name").GetComponent<TextMesh>();
		SubName = transform.Find("SubName").GetComponent<TextMesh>();
		BG = transform.Find("BG").GetComponent<SpriteRenderer>();
		// Each scene name maps to an area index and a subtitle index; any other scene keeps the
		// texts already set in the object.
		if (ApplicationX.loadedLevelName() == "TheForgottenCrypt_AncientTomb")
		{
			Name.text = GameSystem.AreaNames[0];
			SubName.text = GameSystem.SubAreaNames[0];
		}
		if (ApplicationX.loadedLevelName() == "TheForgottenCrypt_Antechamber")
		{
			Name.text = GameSystem.AreaNames[0];
			SubName.text = GameSystem.SubAreaNames[1];
		}
		if (ApplicationX.loadedLevelName() == "Alusia'sOldGraveyard_TheLowerDepths")
		{
			Name.text = GameSystem.AreaNames[1];
			SubName.text = GameSystem.SubAreaNames[2];
		}
		if (ApplicationX.loadedLevelName() == "Alusia'sOldGraveyard_GardenOfSkulls")
		{
			Name.text = GameSystem.AreaNames[1];
			SubName.text = GameSystem.SubAreaNames[3];
		}
	}
	
	public virtual void Update ()
	{
		Count += Time.deltaTime;
		// With Sec at 2.5: fade in for 2.5 s, hold until 3.75 s, then fade out. A title at alpha 1
		// takes 2.5 s to reach 0, so the object turns off at around 6.25 s.
		if (Count <= Sec)
		{
			float hhhh = Name.color.a + Time.deltaTime / Sec;
			Color ColorhhhhN = Name.color;
			ColorhhhhN.a = hhhh;
			Name.color = ColorhhhhN;
			float oooo = SubName.color.a + Time.deltaTime / Sec;
			Color ColoroooSN = SubName.color;
			ColoroooSN.a = oooo;
			SubName.color = ColoroooSN;
			// BG grows only while under 0.35, so it stops just past that value.
			if (BG.color.a < 0.35f)
			{
				float nnnn = BG.color.a + Time.deltaTime / Sec;
				Color ColornnnBG = BG.color;
				ColornnnBG.a = nnnn;
				BG.color = ColornnnBG;
			}
		}
		else if (Count > (Sec * 1.5f))
		{
			float nnnnn = Name.color.a - Time.deltaTime / Sec;
			Color ColornnnnnN = Name.color;
			ColornnnnnN.a = nnnnn;
			Name.color = ColornnnnnN;
			float ooo = SubName.color.a - Time.deltaTime / Sec;
			Color ColoroooSN = SubName.color;
			ColoroooSN.a = ooo;
			SubName.color = ColoroooSN;
			// The background fades at half the text rate.
			float ffff = BG.color.a - Time.deltaTime / (Sec * 2);
			Color ColorffffBG = BG.color;
			ColorffffBG.a = ffff;
			BG.color = ColorffffBG;
		}
		// This check follows the fade-in step, so a title starting at alpha 0 is already above 0
		// on the first frame and is not switched off at once.
		if (!(Name.color.a > 0)) gameObject.SetActive(false);
	}
}
