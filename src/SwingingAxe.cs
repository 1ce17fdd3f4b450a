/*
 * Swings the object around z between MaxDegreesLeft and MaxDegreesRight. The speed ramps up to
 * RotationSPD, then brakes three times as fast before reversing. StartPos is the direction: -1
 * lowers z toward MaxDegreesLeft and 1 raises it toward MaxDegreesRight. Wait marks the braking
 * phase. Both halves of Update run every frame, but each acts only when StartPos matches. A
 * StartPos other than 1 or -1 leaves the axe still.
 */
using UnityEngine;

[System.Serializable]
public class SwingingAxe : MonoBehaviour
{
    public int StartPos;
    public float RotationSPD;
    public float MaxDegreesRight;
    public float MaxDegreesLeft;
    /// <summary>
    /// Despite the name, this is the current angular speed in degrees per second. It is shared by
    /// both swing directions and reset to 0 at each reversal.
    /// </summary>
    float Acceleration;
    bool Wait;

    //---------------
    //--{ Main }------
    //---------------
    public virtual void Start() {
        // Starting toward the left means starting at the right limit, and vice versa.
        if (StartPos == -1) {
            float ang = MaxDegreesRight;
            Vector3 rotate = transform.eulerAngles;
            rotate.z = ang;
            transform.eulerAngles = rotate;//角度設定為左右最大
        }
        if (StartPos == 1) {
            float ang = MaxDegreesLeft;
            Vector3 rotate = transform.eulerAngles;
            rotate.z = ang;
            transform.eulerAngles = rotate;//角度設定為左右最大
        }
    }

    public virtual void Update() {
        // eulerAngles.z is reported by Unity in 0–360, so the limits are compared in that range.
        // Acceleration stops once the remaining angle is within one frame's step.
        if (StartPos == -1 && Wait == false && Mathf.Abs(transform.eulerAngles.z - MaxDegreesLeft) > Acceleration * Time.deltaTime) {//一開始為右擺,角度差大於一幀時
            if (Acceleration < RotationSPD)
            {//加速度低於RotationSPD時,幀加速度增加,反之則不增加        
                // Speed grows by RotationSPD per second, so full speed takes about one second. For
                // example, with RotationSPD 90, after 0.5 s the axe moves at 45 degrees per
                // second.
                Acceleration += Time.deltaTime * RotationSPD;                   
            }

            float ang = transform.eulerAngles.z - Acceleration * Time.deltaTime;//複製當前角度
            Vector3 rotate = transform.eulerAngles;
            rotate.z = ang;
            transform.eulerAngles = rotate;//角度設定為當前角度-一幀的角度差
        }
        else
        {
            if (StartPos == -1){

                Wait = true;//停頓時間
                // Braking at 3×RotationSPD per second keeps the axe moving past the limit. From
                // full speed 90, it stops after about 1/3 s and about 15 more degrees.
                Acceleration -= Time.deltaTime * RotationSPD*3;//減速  
                float ang = transform.eulerAngles.z - Acceleration * Time.deltaTime;//複製當前角度
                Vector3 rotate = transform.eulerAngles;
                rotate.z = ang;
                transform.eulerAngles = rotate;//角度設定為當前角度-一幀的角度差


                if (Acceleration <= 0)
                {
                    // Flipping StartPos hands control to the other half of Update, which can start
                    // in this same frame. Clearing Wait lets it accelerate from zero.
                    StartPos *= -1;//換方向
                    Acceleration = 0;
                    Wait = false; //結束停頓時間
                }
            }
        }

        if (StartPos == 1 && Wait == false && Mathf.Abs(transform.eulerAngles.z - MaxDegreesRight) > Acceleration * Time.deltaTime)//一開始為左擺,角度差大於一幀時
        {
            if (Acceleration < RotationSPD)//加速度低於RotationSPD時
            {   //幀加速度增加,反之則不增加
                Acceleration += Time.deltaTime * RotationSPD;
            }
            float ang = transform.eulerAngles.z + Acceleration * Time.deltaTime;//複製當前角度
            Vector3 rotate = transform.eulerAngles;
            rotate.z = ang;
            transform.eulerAngles = rotate;//角度設定為當前角度+一幀的角度差
        }
        else
        {
            if (StartPos == 1)
            {

                Wait = true; //停頓時間
                Acceleration -= Time.deltaTime * RotationSPD*3;//減速  
                float ang = transform.eulerAngles.z + Acceleration * Time.deltaTime;//複製當前角度
                Vector3 rotate = transform.eulerAngles;
                rotate.z = ang;
                transform.eulerAngles = rotate;//角度設定為當前角度+一幀的角度差


                if (Acceleration <= 0)
                {
                    StartPos *= -1;//換方向
                    Acceleration = 0;
                    Wait = false; //結束停頓時間
                }
            }
        }

    }
}
