/*
 * Holds the attack's damage and element flags; Illusion sets DMG by level.
 */
using UnityEngine;

[System.Serializable]
public class IllusionAttack : MonoBehaviour
{
    public int DMG;
    public bool Fire;
    public bool Poison;
}
