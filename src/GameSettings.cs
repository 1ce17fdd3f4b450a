using UnityEngine;

/// <summary>
/// Audio is on by default, and QualityIndex starts at 0 while QualityName says "High".
/// </summary>
[System.Serializable]
[SerializeField]
public class GameSettings
{
    
    public bool Audio = true;
    public int QualityIndex;
    public string QualityName = "High";
}
