/*
 * Colour crystal that chooses which set of platforms is active. A touch by the player collider
 * starts the disappear animation only if no crystal is already pending, and raises a shared flag
 * meanwhile. CrystalActivation then leaves only this crystal's colour of platforms active, shows
 * the crystals of the other two colours, lowers the flag and hides this crystal's parent.
 */
using UnityEngine;

[System.Serializable]
public class PrismaCrystal : MonoBehaviour
{
    GlobalVar Global;
    public GameObject YellowCrystals, RedCrystals, BlueCrystals;
    public GameObject YellowPlatforms, RedPlatforms, BluePlatforms;
    public bool Yellow, Red, Blue;

    void Start()
    {
        Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
    }

    public void CrystalActivation()
    {
        // The three colour checks run independently, so the last true flag decides the platforms;
        // for example, with Yellow and Blue both set, only the blue platforms stay active.
        if (Yellow)
        {
            YellowPlatforms.SetActive(true);
            RedPlatforms.SetActive(false);
            BluePlatforms.SetActive(false);
            RedCrystals.SetActive(true);
            BlueCrystals.SetActive(true);
        }
        if (Red)
        {
            YellowPlatforms.SetActive(false);
            RedPlatforms.SetActive(true);
            BluePlatforms.SetActive(false);
            YellowCrystals.SetActive(true);
            BlueCrystals.SetActive(true);
        }
        if (Blue)
        {
            YellowPlatforms.SetActive(false);
            RedPlatforms.SetActive(false);
            BluePlatforms.SetActive(true);
            YellowCrystals.SetActive(true);
            RedCrystals.SetActive(true);
        }

        // Lowering the shared flag lets any crystal that reads it respond to the player again.
        Global.CrystalDisappear = false;
        // Hides the parent instead of this object, so the crystal must sit under a parent that can
        // be turned off as a whole.
        transform.parent.gameObject.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // The shared flag is only raised, and this crystal's disappear clip (it ends with
        // CrystalActivation) played, when no other crystal is pending.
        if (coll.gameObject.tag == "PlayerCollider" && Global.CrystalDisappear == false)
        {
            Global.CrystalDisappear = true;
            GetComponent<Animator>().Play("CrystalDisappear", -1, 0);
        }
    }
}
