/*
 * Shows the player's current soul count at the right edge of the screen. On each gain it flashes a
 * light and shows a running "+N" total, which clears two seconds after the last gain. SoulChange
 * holds the last count shown, and Update compares against it to detect changes.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class SoulHUD : MonoBehaviour
{
	private GlobalVar Global;
	private TextMesh SoulCount;
	private SpriteRenderer Light;
	private TextMesh NewSoul;
	private int SoulChange;
	private bool FadeLight;
	private bool HideNewSoul;
	private float Count;
	private int AquiredSoul;
	public SoulHUD() {}
	public virtual void Start ()
	{
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		ScreenAdapter.RightAnchor(transform, 0f);
		Light = transform.Find("BG").Find("Light").GetComponent<SpriteRenderer>();
		NewSoul = transform.Find("NewSoul").GetComponent<TextMesh>();
		SoulCount = transform.Find("SoulText").GetComponent<TextMesh>();
		SoulCount.text = Global.GameData.CurrSoulCount.ToString();
		SoulChange = Global.GameData.CurrSoulCount;
	}
	
	public virtual void ShowHideLight ()
	{
		if (Global.GameData.CurrSoulCount > SoulChange)
		{
			int one = 1;
			Color ColorT = Light.color;
			ColorT.a = one;
			Light.color = ColorT;
			FadeLight = true;
			if ((Global.GameData.CurrSoulCount - SoulChange) > 0)
			{
				// Gains add up while the label is showing: +50 then +30 within two seconds shows
				// "+80", and each gain restarts the two-second count.
				AquiredSoul += Global.GameData.CurrSoulCount - SoulChange;
				NewSoul.text = RuntimeServices.op_Addition("+", AquiredSoul.ToString());
				Count = 0;
				HideNewSoul = true;
			}
		}
	}
	public virtual void OnEnable (){ ScreenAdapter.RightAnchor(transform, 0f); }
	public virtual void Update ()
	{
		if (!Global.Pause)
		{
			// Caps the shared count at nine digits.
			if (Global.GameData.CurrSoulCount > 999999999) Global.GameData.CurrSoulCount = 999999999;
			if (SoulChange != Global.GameData.CurrSoulCount)
			{
				SoulCount.text = Global.GameData.CurrSoulCount.ToString();
				// Must run before SoulChange is updated, since ShowHideLight measures the gain
				// against the old value; a drop only updates the text.
				ShowHideLight();
				SoulChange = Global.GameData.CurrSoulCount;
			}
			if (FadeLight)
			{
				// An alpha of 1 fades at 3 per second, so the flash lasts about a third of a
				// second.
				float Light_alpha = Light.color.a - Time.deltaTime * 3;
				Color ColorLight_alpha = Light.color;
				ColorLight_alpha.a = Light_alpha;
				Light.color = ColorLight_alpha;
				if (!(Light.color.a > 0)) FadeLight = false;
			}
			if (HideNewSoul)
			{
				Count += Time.deltaTime;
				if (Count >= 2)
				{
					NewSoul.text = string.Empty;
					Count = 0;
					AquiredSoul = 0;
					HideNewSoul = true;
				}
			}
			ScreenAdapter.RightAnchor(transform, 0f);
		}
	}
}
