using UnityEngine;

/// <summary>
/// Audio is on by default, and quality starts at High, level 1.
/// </summary>
[System.Serializable]
[SerializeField]
public class GameSettings
{
    
    public bool Audio = true;
    public int QualityIndex = 1;
    public string QualityName = "High";
}
