/*
 * Declares an empty component class with no data or behavior.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DataSlot : MonoBehaviour
{
}
