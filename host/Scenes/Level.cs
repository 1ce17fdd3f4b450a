// Scene data for the levels: each part of the level is built in a file of its own.
using UnityEngine;

namespace Host
{
	/// <summary>What the parts of a level hand on to one another while it is built.</summary>
	public class LevelScene
	{
		public string Name;
		/// <summary>The area's place in the order its exits join them (0 to 3): each builds its own layout.</summary>
		public int Area;
		public Transform Camera;
		public GameObject MenuSound;
		public GameObject Player;
		/// <summary>The stretches of ground (from x, to x) that an enemy keeps to: it chases the player
		/// only on its own and goes back to its middle.</summary>
		public readonly System.Collections.Generic.List<Vector2> Territories = new System.Collections.Generic.List<Vector2>();
	}

	public static partial class Scenes
	{
		[Scene("TheForgottenCrypt_AncientTomb")]
		[Scene("TheForgottenCrypt_Antechamber")]
		[Scene("Alusia'sOldGraveyard_TheLowerDepths")]
		[Scene("Alusia'sOldGraveyard_GardenOfSkulls")]
		static void Level()
		{
			GlobalVar global = Build.Global();
			LevelScene level = new LevelScene { Name = Engine.SceneName, Area = System.Array.IndexOf(LevelChain, Engine.SceneName) };
			level.Camera = Build.MainCamera(global.GameData.PlayerPosX, global.GameData.PlayerPosY);
			level.MenuSound = Build.MenuSound(level.Camera);
			LevelGround(level);
			LevelPlayer(level);
			LevelHud(level);
			LevelPauseMenu(level);
			LevelBonfire(level);
			LevelNpcs(level);
			LevelEnemies(level);
			LevelBosses(level);
			LevelWorld(level);
			LevelTraps(level);
			GroundStretches(level);
		}

		// Ground, walls and the exits; the player; the HUD under the camera.
		static partial void LevelGround(LevelScene level);
		static partial void LevelPlayer(LevelScene level);
		static partial void LevelHud(LevelScene level);
		// The pause menu, with its options page and save and exit.
		static partial void LevelPauseMenu(LevelScene level);
		// The bonfire and its menu.
		static partial void LevelBonfire(LevelScene level);
		// NPCs, dialogs and the store.
		static partial void LevelNpcs(LevelScene level);
		// Enemies.
		static partial void LevelEnemies(LevelScene level);
		// Bosses, the death terrain and the player's tomb.
		static partial void LevelBosses(LevelScene level);
		// World objects.
		static partial void LevelWorld(LevelScene level);
		// Traps, platforms and scenery.
		static partial void LevelTraps(LevelScene level);
	}
}
