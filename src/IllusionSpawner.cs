/*
 * Recreates or summons the equipped illusion prefab, picked at IllusionEquipID - 1, with 0 meaning
 * none is equipped. Start respawns an already summoned illusion at its saved GameData position
 * without the poof, while SummonIllusion spawns a new one at the player's IllusionPoint.
 */
using UnityEngine;

[System.Serializable]
public class IllusionSpawner : MonoBehaviour
{
	private GlobalVar Global;
	private GameObject Player;
	public GameObject[] Illusions;

	public virtual void Start()
	{
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		Player = GameObject.Find("Player");
		SpawnIllusion();
	}

	public virtual void SpawnIllusion()
	{
        if (Global.GameData.IllusionIsSummoned && Global.GameData.IllusionEquipID > 0)
        {
			GameObject IllusionInst;
			IllusionInst = (GameObject)Instantiate(Illusions[Global.GameData.IllusionEquipID - 1], new Vector3(Global.GameData.IllusionActiveX, Global.GameData.IllusionActiveY, 0), Quaternion.identity);
			IllusionInst.GetComponent<Illusion>().Summoned = false;
        }
	}

	public virtual void SummonIllusion()
	{
		if (Global.GameData.IllusionEquipID > 0)
		{
			Instantiate(Illusions[Global.GameData.IllusionEquipID - 1], Player.transform.Find("IllusionPoint").position, Quaternion.identity);
			// A fresh summon restarts at the equipped illusion's full HP.
			Global.GameData.IllusionActiveHP = Global.GameData.IllusionMaxHP[Global.GameData.IllusionEquipID - 1];
			Global.GameData.IllusionIsSummoned = true;
		}
	}
}
