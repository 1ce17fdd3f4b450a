/*
 * Runs the defeat screen. As soon as it is enabled, it writes the death into GameData. Its Update
 * then fades the music out, fades the message and backgrounds in on a timer, and loads the Loading
 * scene.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerDefeated : MonoBehaviour
{
	private GlobalVar Global;
	private GameSystem GameSystem;
	private AudioSource Audio;
	private TextMesh Text;
	private SpriteRenderer BG;
	private SpriteRenderer BS;
	public float Sec = 2;
	private float Count;
	public virtual void OnEnable ()
	{
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		Audio = Camera.main.transform.GetComponent<AudioSource>();
		Text = transform.Find("Text").GetComponent<TextMesh>();
		BG = transform.Find("BG").GetComponent<SpriteRenderer>();
		BS = transform.Find("BS").GetComponent<SpriteRenderer>();
		Text.text = GameSystem.PlayerDefeated;
		// Called from OnEnable, so the state changes happen once per enable, before the first fade
		// frame.
		Inizialize();
	}
	
	public virtual void Inizialize ()
	{
		// Leaves a soul at the death position, 0.1 higher, in the current scene, holding all the
		// souls carried; the current count is then zeroed.
		Global.GameData.PlayerSoul = true;
		Global.GameData.SoulX = Global.GameData.PlayerPosX;
		Global.GameData.SoulY = Global.GameData.PlayerPosY + 0.1f;
		Global.GameData.SoulSceneName = ApplicationX.loadedLevelName();
		Global.GameData.PlayerSoulCount = Global.GameData.CurrSoulCount;
		Global.GameData.CurrSoulCount = 0;
		// The respawn point becomes the bonfire position and scene; stats refill to their maximums
		// and status values clear.
		Global.GameData.PlayerPosX = Global.GameData.BonFirePosX;
		Global.GameData.PlayerPosY = Global.GameData.BonFirePosY;
		Global.GameData.SceneName = Global.GameData.BonFireSceneName;
		Global.GameData.PlayerCurrHP = Global.GameData.PlayerMaxHP;
		Global.GameData.PlayerCurrSP = Global.GameData.PlayerMaxSP;
		Global.GameData.PlayerCurrEnergy = Global.GameData.PlayerMaxEnergy;
		Global.GameData.PoisonValue = 0;
		Global.GameData.BurnValue = 0;
		Global.GameData.BlindValue = 0;
		Global.GameData.DoomValue = 0;
		Global.GameData.Poison = false;
		Global.GameData.Burn = false;
		Global.GameData.Blind = false;
		Global.GameData.Doom = false;
		// Only the first two item counts are reset, to fixed values; other items keep their
		// counts.
		Global.GameData.ItemQuantity[0] = 3;
		Global.GameData.ItemQuantity[1] = 1;
		Global.GameData.IllusionActiveHP = 0;
		Global.GameData.IllusionIsSummoned = false;
		// A new all-false array replaces the enemy flags.
		Global.GameData.Enemys = new bool[20000];
	}
	public virtual void Update ()
	{
		// Volume drops by one every 1.5 seconds, so full volume reaches 0 after 1.5 s.
		Audio.volume -= Time.deltaTime / 1.5f;
		Count += Time.deltaTime;
		// With Sec at 2: until 2 s, the text alpha rises by 1/Sec per second and BG by a third of
		// that. From 4 s, BS alpha rises by 1 per second. After 5 s, the Loading scene is
		// requested on each frame from then on.
		if (Count <= Sec)
		{
			float hhhh = Text.color.a + Time.deltaTime / Sec;
			Color ColorhhhhT = Text.color;
			ColorhhhhT.a = hhhh;
			Text.color = ColorhhhhT;
			float oooo = BG.color.a + Time.deltaTime / Sec / 3;
			Color ColoroooBG = BG.color;
			ColoroooBG.a = oooo;
			BG.color = ColoroooBG;
		}
		else if (Count > (Sec * 2.5f))
		{
			ApplicationX.LoadLevel("Loading");
		}
		if (Count > (Sec * 2))
		{
			float gggg = BS.color.a + Time.deltaTime;
			Color ColorggggBS = BS.color;
			ColorggggBS.a = gggg;
			BS.color = ColorggggBS;
		}
	}
}
