/*
 * Controls which weapon sprite the player shows and where it sits. ShowWeapon activates every
 * weapon whose save flag is set, and it keeps the last one as the equipped weapon together with
 * that weapon's resting offset. The hide, show and position methods act only on that equipped
 * weapon and do nothing while none is set. The position setters offset one axis from the resting
 * offset and leave the other axes where they are. Callers can move the weapon each frame, and
 * ResetPosition snaps it back.
 */
using UnityEngine;

[System.Serializable]
public class PlayerWeapons : MonoBehaviour
{
    GlobalVar Global;
    Animator Animator;
    SpriteRenderer SpriteRenderer;
    Transform EquipWeapon;
    /// <summary>
    /// Each index is tied to one save flag in ShowWeapon, from 0 for the sword to 9 for the
    /// gauntlets, so the array needs at least ten entries in that order.
    /// </summary>
    public GameObject[] Weapons;
    /// <summary>
    /// Resting local position of the equipped weapon, chosen for each weapon in ShowWeapon.
    /// </summary>
    Vector3 StartPosition;

    void Start()
    {
        Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
        Animator = GetComponent<Animator>();
        ShowWeapon();
    }

    /// <summary>
    /// Turns off every weapon and forgets the equipped one, so the hide, show and position calls do
    /// nothing until ShowWeapon runs again.
    /// </summary>
    public void DeactiveAllWeapon()
    {
        for (int i = 0; i < Weapons.Length; i++)
        {
            Weapons[i].SetActive(false);
        }
        EquipWeapon = null;
    }

    /// <summary>
    /// Nothing is turned off first. If several flags are set, all those weapons stay active, but
    /// only the last one checked (the highest index) becomes the equipped weapon. If no flag is
    /// set, the equipped weapon and its offset keep their previous values.
    /// </summary>
    public void ShowWeapon()
    {
        if (Global.GameData.Sword == true)
        {
            Weapons[0].SetActive(true);
            EquipWeapon = Weapons[0].gameObject.transform;
            StartPosition = new Vector3(0, 0, 0.1f);
        }

        if (Global.GameData.TwinAxe == true)
        {
            Weapons[1].SetActive(true);
            EquipWeapon = Weapons[1].gameObject.transform;
            StartPosition = new Vector3(0, 0.1f, 0.1f);
        }
        if (Global.GameData.Hammer == true)
        {
            Weapons[2].SetActive(true);
            EquipWeapon = Weapons[2].gameObject.transform;
            StartPosition = new Vector3(0, 0.1f, 0.1f);
        }

        if (Global.GameData.Spear == true)
        {
            Weapons[3].SetActive(true);
            EquipWeapon = Weapons[3].gameObject.transform;
            StartPosition = new Vector3(0, 0, 0.1f);
        }
        if (Global.GameData.Rapier == true)
        {
            Weapons[4].SetActive(true);
            EquipWeapon = Weapons[4].gameObject.transform;
            StartPosition = new Vector3(0, -0.15f, 0.1f);
        }
        if (Global.GameData.Katana == true)
        {
            Weapons[5].SetActive(true);
            EquipWeapon = Weapons[5].gameObject.transform;
            StartPosition = new Vector3(0.18f, -0.2f, 0.1f);
        }
        if (Global.GameData.TwinBlade == true)
        {
            Weapons[6].SetActive(true);
            EquipWeapon = Weapons[6].gameObject.transform;
            StartPosition = new Vector3(0, -0.1f, 0.1f);
        }
        if (Global.GameData.ScepterMace == true)
        {
            Weapons[7].SetActive(true);
            EquipWeapon = Weapons[7].gameObject.transform;
            StartPosition = new Vector3(0, 0, 0.1f);
        }
        if (Global.GameData.ArcaneBook == true)
        {
            Weapons[8].SetActive(true);
            EquipWeapon = Weapons[8].gameObject.transform;
            StartPosition = new Vector3(0, 0, 0.1f);
        }
        if (Global.GameData.TermoGuntlets == true)
        {
            Weapons[9].SetActive(true);
            EquipWeapon = Weapons[9].gameObject.transform;
            StartPosition = new Vector3(0, 0, 0.1f);
        }

        // Applies the chosen resting offset at once; if nothing has ever been equipped, this does
        // nothing.
        ResetPosition();

    }

    public void HideWeapon()
    {
        if (EquipWeapon != null)
            EquipWeapon.gameObject.SetActive(false);
    }

    public void ShowEquipWeapon()
    {
        if (EquipWeapon != null)
            EquipWeapon.gameObject.SetActive(true);
    }

    /// <summary>
    /// Example: the rapier rests at y -0.15, so SetPositionY(0.05) places it at -0.1 while x and z
    /// stay unchanged.
    /// </summary>
    public void SetPositionY(float Y)
    {
        if (EquipWeapon != null)
            EquipWeapon.localPosition = new Vector3(EquipWeapon.localPosition.x, StartPosition.y + Y, EquipWeapon.localPosition.z);
    }

    /// <summary>
    /// Example: the katana rests at x 0.18, so SetPositionX(-0.1) places it at 0.08.
    /// </summary>
    public void SetPositionX(float X)
    {
        if (EquipWeapon != null)
            EquipWeapon.localPosition = new Vector3(StartPosition.x + X, EquipWeapon.localPosition.y, EquipWeapon.localPosition.z);
    }

    public void ResetPosition()
    {
        if (EquipWeapon != null)
            EquipWeapon.localPosition = StartPosition;
    }
}
