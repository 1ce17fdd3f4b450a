/*
 * Spins the object around z at RotationSPD degrees per second, independent of frame rate.
 */
using UnityEngine;

[System.Serializable]
public class RotatingBlade : MonoBehaviour
{
    public float RotationSPD;

    public virtual void Update() {
        transform.Rotate(new Vector3(0, 0, RotationSPD) * Time.deltaTime);//外觀轉動動畫
    }
}
