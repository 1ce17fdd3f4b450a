using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's state, on the object named "GlobalVar" with Language beside it, kept across scenes.
/// GameData is the save; GameSettings and GameControl have files of their own beside it.
/// </summary>
[Serializable]
public class GlobalVar : MonoBehaviour
{
	public GameData GameData = new GameData();
	public GameControl GameControl = new GameControl();
	public GameSettings GameSettings = new GameSettings();

	public bool PlayerDeath;
	public bool PlayerStrongAttack;
	public bool DialogActive;
	public bool Pause;
	public bool BonFireActive;
	public bool AlchemyCrystalActive;
	public bool ItemUsedByShotCut;
	public bool CrystalDisappear;
	public bool ChangeScene;

	// The player's run speed; PlayerControl pushes by PlayerSPD * fixedDeltaTime.
	public float PlayerSPD = 300;
	public RaycastHit2D GroundInfo;

	// "ENG" or "ITA", chosen by GameSystem from the system language.
	public string Language = "ENG";
	public string SaveSlot = "1";

	public virtual void Awake ()
	{
		DontDestroyOnLoad(gameObject);
		LoadSettings();
		LoadControls();
	}

	string SavePath ()
	{
		return Application.persistentDataPath + "/SaveDemo" + SaveSlot + ".GameData";
	}

	string SettingsPath ()
	{
		return Application.persistentDataPath + "/Settings.GameSettings";
	}

	string ControlsPath ()
	{
		return Application.persistentDataPath + "/Controls.GameControl";
	}

	// Fresh data for a new game.
	public virtual void Inizialize ()
	{
		GameData = new GameData();
	}

	public virtual void SaveAllData ()
	{
		File.WriteAllText(SavePath(), JsonUtility.ToJson(GameData));
	}

	public virtual void LoadAllData ()
	{
		if (File.Exists(SavePath()))
			GameData = JsonUtility.FromJson<GameData>(File.ReadAllText(SavePath()));
	}

	// A save from before the update is marked as updated and written again.
	public virtual void SetDemoUpdate ()
	{
		GameData.Patch1 = true;
		SaveAllData();
	}

	public virtual void SaveSettings ()
	{
		File.WriteAllText(SettingsPath(), JsonUtility.ToJson(GameSettings));
	}

	public virtual void LoadSettings ()
	{
		if (File.Exists(SettingsPath()))
			GameSettings = JsonUtility.FromJson<GameSettings>(File.ReadAllText(SettingsPath()));
		AudioListener.volume = GameSettings.Audio ? 1 : 0;
		QualitySettings.SetQualityLevel(GameSettings.QualityIndex, true);
	}

	public virtual void SaveControls ()
	{
		File.WriteAllText(ControlsPath(), JsonUtility.ToJson(GameControl));
	}

	public virtual void LoadControls ()
	{
		if (File.Exists(ControlsPath()))
			GameControl = JsonUtility.FromJson<GameControl>(File.ReadAllText(ControlsPath()));
	}
}
