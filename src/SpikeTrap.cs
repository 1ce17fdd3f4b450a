/*
 * Alternates the spike animation between active and inactive on a timer. After each switch the
 * timer stops (CanCount false) and Count stays 0 until ResetCount is called, so the next switch
 * waits for that call plus ActiveTime or DeactiveTime.
 */
using UnityEngine;

[System.Serializable]
public class SpikeTrap : MonoBehaviour
{
    Animator Animator;
    Collider2D Collider2D;
    public float ActiveTime; //電刺作動時間
    public float DeactiveTime; //電刺解除時間
    float Count;
    bool IsActive;
    bool CanCount = true;
    //---------------
    //--{ Main }------
    //---------------

    public virtual void Start() {
        Collider2D = GetComponent<Collider2D>();
        Animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Restarts timing from zero. Without this call the trap keeps its current state indefinitely.
    /// </summary>
    public virtual void ResetCount()
    {
        Count = 0;
        CanCount = true;
    }
    public virtual void Update() {
        if (CanCount)
            Count += Time.deltaTime;
        if (Count >= ActiveTime && IsActive == false)//經過作動時間後
        {
            Animator.Play("SpikeTrapActive", -1, 0);
            Count= 0;
            CanCount = false;
            IsActive = true;
        }
        // If DeactiveTime is 0 or less, this fires in the same frame as the activation above,
        // since Count is then 0.
        if (Count >= DeactiveTime && IsActive == true)//經過靜止時間後
        {
            Animator.Play("SpikeTrapDeActive", -1, 0);
            Count = 0;
            CanCount = false;
            IsActive = false;
        }

    }
}
