/*
 * Moves a child platform back and forth between two child markers using physics velocity, pauses
 * at each end, and carries the player while a collision component reports contact. Start finds the
 * scene objects and first aims the platform at the start marker. FixedUpdate drives the motion,
 * detects arrival, waits TimeToWait and then flips the target. CanMove gates the platform's
 * velocity, and Move gates horizontal carrying; StopABit sets Move one physics step after the
 * platform leaves an end.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MovingPlatform : MonoBehaviour
{
    private GlobalVar Global;

    private GameObject Player;

    private PlayerControl PlayerControl;

    private Rigidbody2D PlayerRb;

    private Rigidbody2D PlatformRb;

    private Transform StartTransform;

    private Transform EndTransform;

    private Transform Platform;

    private MovingPlatformCollision PlatformCollision;

    public float Speed;

    private float Count;

    public float TimeToWait;

    private Vector3 Direction;

    private Transform Destination;

    public bool Horizontal;

    public bool Vertical;

    private bool CanMove;

    private bool Move;

    public MovingPlatform()
    {
        Speed = 5f;
        TimeToWait = 2f;
        CanMove = true;
    }

    /// <summary>
    /// Waits one fixed step before setting Move, so horizontal carrying resumes a physics step
    /// after departure. Move starts false, so carrying begins only after the first wait.
    /// </summary>
    public virtual IEnumerator StopABit()
    {
        if (!Move)
        {
            yield return new WaitForFixedUpdate();
            Move = true;
        }
    }

    public virtual void Start()
    {
        Global =
            (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
        Player = GameObject.Find("Player");
        PlayerRb = Player.GetComponent<Rigidbody2D>();
        PlayerControl = Player.GetComponent<PlayerControl>();
        StartTransform = transform.Find("ST");
        EndTransform = transform.Find("ET");
        Platform = transform.Find("Platform");
        PlatformRb = Platform.GetComponent<Rigidbody2D>();
        PlatformCollision = Platform.GetComponent<MovingPlatformCollision>();
        SetDestination(StartTransform);
    }

    public virtual void SetDestination(Transform Dest)
    {
        Destination = Dest;
        // Direction is computed once, from the platform's position at the time of the call, and is
        // kept for the whole trip.
        Direction = (Destination.position - Platform.position).normalized;
    }

    public virtual void FixedUpdate()
    {
        if (!Global.Pause)
        {
            if (CanMove)
                PlatformRb.velocity = Direction * (Speed * Time.fixedDeltaTime);
            // At a 0.02 s fixed step, this arrival threshold equals one step of travel: with Speed
            // 5 the platform moves 5*0.02*0.02 = 0.002 per step, and 5/50*0.02 = 0.002.
            if (Vector3.Distance(Platform.position, Destination.position) <
                Speed / 50 * Time.fixedDeltaTime)
            {
                CanMove = false;
                PlatformRb.velocity = Vector2.zero;
                Move = false;
                Count += Time.deltaTime;
                if (Count >= TimeToWait)
                {
                    SetDestination(Destination == StartTransform
                        ? EndTransform
                        : StartTransform);
                    CanMove = true;
                    StartCoroutine_Auto(StopABit());
                    Count = 0;
                }
            }

            if (PlatformCollision.MovingPlatformTouched && Vertical)
                PlayerRb.velocity =
                    new Vector2(PlayerRb.velocity.x, PlatformRb.velocity.y);
            // Each physics step, the player is moved by that same per-step distance, but only
            // while both CanMove and Move hold.
            if (PlatformCollision.MovingPlatformTouched && Horizontal && CanMove && Move)
                PlayerRb.position = new Vector2(
                    PlayerRb.position.x + Direction.x * (Speed / 50 * Time.fixedDeltaTime),
                    PlayerRb.position.y);
        }
    }

    public virtual void Main()
    {
    }

}
