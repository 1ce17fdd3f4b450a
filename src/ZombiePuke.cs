/*
 * Drives a zombie vomit projectile. PukeBehaviour launches it with a one-time sideways force
 * opposite the sign of the given x scale. After it has risen and its vertical speed reads exactly
 * 0, Update leaves a remains object slightly below it and a particle effect, then removes it.
 * Touching the player outside an evade frame splashes it at the end of the frame, and any
 * projectile still alive 4 seconds after being enabled is destroyed.
 */
using System.Collections;

using UnityEngine;

[System.Serializable]
public class ZombiePuke : MonoBehaviour
{
    PlayerControl PlayerControl;
    
    Rigidbody2D RB;
    
    bool VelocitySet;

    public GameObject PukeRemains;
    
    public GameObject ParticlesEffect;
    
    public virtual void OnEnable()
    {
        this.PlayerControl = GameObject.Find("Player").GetComponent<PlayerControl>();
        this.RB = this.GetComponent<Rigidbody2D>();
        // This timed destroy limits the lifetime even if the projectile never comes to rest.
        MonoBehaviour.Destroy(this.gameObject, 4);
    }

    public virtual void PukeBehaviour(System.Single ScaleX)
    {
        
        if (ScaleX > 0)
        {
            // A positive ScaleX sends the force left (-400, 50); any other value sends it right.
            this.RB.AddForce(new Vector2(-400, 50));
        }
        else
        {
            this.RB.AddForce(new Vector2(400, 50));
        }
    }

    public virtual void Update()
    {
        // VelocitySet records that the projectile has moved upward, so the zero-velocity check
        // below ignores the frames before launch.
        if (this.RB.velocity.y > 0 && !this.VelocitySet)
        {
            this.VelocitySet = true;
        }

        if (this.RB.velocity.y == 0 && this.VelocitySet)
        {
            MonoBehaviour.Instantiate(this.PukeRemains,new Vector2(transform.position.x, transform.position.y - 0.1f),Quaternion.identity);
            MonoBehaviour.Instantiate(this.ParticlesEffect, transform.position, Quaternion.identity);
            MonoBehaviour.Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Unity runs this as a coroutine, so the splash waits until the end of the frame.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "PlayerCollider" && !PlayerControl.ImmortalFrameEvade)
        {
            yield return new WaitForEndOfFrame();
            MonoBehaviour.Instantiate(this.ParticlesEffect, transform.position, Quaternion.identity);
            MonoBehaviour.Destroy(this.gameObject);
        }
    }
}
