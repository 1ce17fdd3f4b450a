/*
 * Holds the damage amounts and attack flags of one enemy attack as inspector-set fields, with no
 * behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class EnemyDMG : MonoBehaviour
{
    public System.Int32 DMG;
    
    public System.Int32 EnergyDMG;
    
    public System.Int32 FireDMG;

    public System.Int32 PoisonDMG;
    
    public System.Int32 BurnDMG;
    
    public System.Int32 BlindDMG;
    
    public System.Int32 DoomDMG;

    public System.Boolean NoEvadeAttack;
    
    public System.Boolean StrongAttack;
    
    public System.Int32 StabilityBreaker;
}
