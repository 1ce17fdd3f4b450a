/*
 * Holds a trap's damage amount DMG and has no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class TrapDamage : MonoBehaviour
{
    public int DMG;
}
