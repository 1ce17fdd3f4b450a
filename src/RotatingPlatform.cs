/*
 * Every RotStartTime seconds, turns the object a quarter turn around z, eased at RotSpeed degrees
 * per second until the target is reached.
 */
using UnityEngine;

[System.Serializable]
public class RotatingPlatform : MonoBehaviour
{
    public int RotValue = 1; //轉動方向,1=正轉,-1=逆轉
    public float RotStartTime;
    public float RotSpeed;
    /// <summary>
    /// Count keeps running during a turn and is reset only when a turn starts. The interval is
    /// therefore measured from turn start to turn start, and a turn longer than RotStartTime is
    /// followed at once by the next.
    /// </summary>
    float Count;
    int NextRot;
    bool StartRotation;

    //---------------
    //--{ Main }------
    //---------------

    public virtual void Start() {

    }

    public virtual void Update()
    {
        Count += Time.deltaTime;  
        if (Count >= RotStartTime && StartRotation == false)//經過間格時間後
        {
            // For example, z at 90 with RotValue -1 gives a target of 0.
            NextRot = (int)System.Math.Round(transform.eulerAngles.z + 90 * RotValue);//取得下一個旋轉值,避免48.99999時Next跑成47度
            Count = 0;
            StartRotation = true;
        }

        if (StartRotation == true)//外觀平台旋轉動畫
        {
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(0, 0, NextRot), RotSpeed * Time.deltaTime);
            if (transform.rotation == Quaternion.Euler(0, 0, NextRot))
                StartRotation = false;
        }
    }
}
