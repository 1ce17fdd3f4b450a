/*
 * Plain data holder for a skill attack's bonus value and its three effect flags, with no logic of
 * its own.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PlayerSkillAttack : MonoBehaviour
{
    public float SkillATKBonus;
    public Boolean Fire, Poison, Drain;
}
