/*
 * At scene start, places the stored soul pickup at its saved X and Y, but only when a soul is
 * pending and it was saved in the scene that is now loaded.
 */
using UnityEngine;

[System.Serializable]
public class PlayerTombSystem : MonoBehaviour
{
    GlobalVar Global;
    public GameObject PlayerSoul;

    void Start()
    {
        Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
        SpawnPlayerSoul();
    }

    /// <summary>
    /// This method is public and checks nothing else, so each call while the conditions hold spawns
    /// one more copy.
    /// </summary>
    public void SpawnPlayerSoul()
    {
        if (Global.GameData.PlayerSoul == true && Global.GameData.SoulSceneName == ApplicationX.loadedLevelName())
            Instantiate(PlayerSoul, new Vector3(Global.GameData.SoulX, Global.GameData.SoulY, -0.1f), Quaternion.identity);
    }

}
