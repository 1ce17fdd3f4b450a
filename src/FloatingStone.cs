/*
 * Makes a stone bob up and down around its starting height, with random speed, range and starting
 * direction. A plain stone eases toward a target offset in Update, speeding up until it reaches
 * RandSPD. It flips the offset and restarts from zero speed at each end. A platform stone instead
 * drives its Rigidbody2D in FixedUpdate and copies its vertical velocity to the player while
 * touched, so the player rides along.
 */
using UnityEngine;

[System.Serializable]
public class FloatingStone : MonoBehaviour
{
    Rigidbody2D Rigidbody2D;
    Rigidbody2D PlayerRB;
    
    MovingPlatformCollision MovingPlatformCollision;
    
    float RandSPD;
    
    float RandPos;
    
    int RandDirection;

    float StartPosY;
    
    float Acceleration;
    
    public System.Boolean IsPlatform;

    public virtual void Start()
    {
        if (this.IsPlatform)
        {
            this.PlayerRB = GameObject.Find("Player").GetComponent<Rigidbody2D>();
            this.Rigidbody2D = this.GetComponent<Rigidbody2D>();
            
            this.MovingPlatformCollision = GetComponent<MovingPlatformCollision>();
        }

        this.StartPosY = this.transform.position.y;

        // The integer overload excludes the upper bound, so this yields 1 or 2; 2 makes the first
        // move go downward.
        this.RandDirection = Random.Range(1, 3);
        this.RandSPD = Random.Range(0.1f, 0.2f);
        this.RandPos = Random.Range(0.8f, 1.3f);
        
        if (this.RandDirection == 2)
            this.RandPos *= -1;
    }
    
    public virtual void Update()
    {
        if (!this.IsPlatform)
        {
            // Acceleration rises by 0.1 per second up to RandSPD, so the step grows from 0 each
            // time the direction flips.
            if(Acceleration < RandSPD)
                Acceleration += Time.deltaTime/10;
            
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, this.StartPosY + this.RandPos, transform.position.z), Acceleration * Time.deltaTime);

            if (transform.position == new Vector3(transform.position.x, this.StartPosY + this.RandPos, transform.position.z))
            {
                this.RandPos *= -1;
                Acceleration = 0;
            }
        }
    }

    public virtual void FixedUpdate()
    {
        if (IsPlatform)
        {
            // In FixedUpdate, Time.deltaTime is the fixed step. With RandSPD 0.15, RandPos 1.0 and
            // a 0.02 step, the vertical velocity is 0.15*1.0*50*0.02 = 0.15.
            this.Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x, this.RandSPD * this.RandPos * 50 * Time.deltaTime);

            // The flip fires when the stone is within one step's worth of distance of its target
            // (0.15*50*0.02 = 0.15 in the example). An exact comparison would be unreliable for
            // physics-driven motion.
            if(Mathf.Abs(this.transform.position.y - ( this.StartPosY + this.RandPos)) < (this.RandSPD * 50) * Time.deltaTime)
                this.RandPos *= -1;

            if (this.MovingPlatformCollision.MovingPlatformTouched)
            {
                var Vel = Rigidbody2D.velocity.y;
                PlayerRB.velocity = new Vector2(PlayerRB.velocity.x, Vel);
            }
        }
    }
}
