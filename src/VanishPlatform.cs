/*
 * Makes a platform fade out and stop colliding once the player stands on top of it, then
 * optionally fade back in. OnCollisionStay2D sets StartVanish, and Update then lowers every child
 * sprite's alpha each frame. At zero alpha the collider is disabled and the Reset coroutine sets
 * CanReset two seconds later. Update then raises the alpha again and re-enables the collider at
 * full opacity, unless OnyOneTime is set, in which case the platform stays gone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VanishPlatform : MonoBehaviour
{
    GameObject Player;
    Transform PlatformContainer;
    
    /// <summary>
    /// Set only by a landing from above and cleared when the fade-out finishes, so a fade cannot
    /// restart midway.
    /// </summary>
    bool StartVanish;
    bool CanReset;
    public float TimeToFade;

    public bool OnyOneTime;

    /// <summary>
    /// Holds the alpha of the last child processed, so the end checks follow the final sprite in
    /// the container.
    /// </summary>
    float Alpha;

    SpriteRenderer[] ChildSprite;

    public void Start()
    {
        Player = GameObject.Find("Player");
        PlatformContainer = transform.Find("Container");

        // Caches one renderer per container child, matched by index for the fade loops in Update.
        ChildSprite = new SpriteRenderer[PlatformContainer.childCount];
        for (int i = 0; i < PlatformContainer.childCount; i++)
            ChildSprite[i] = PlatformContainer.GetChild(i).GetComponent<SpriteRenderer>();
            
    }
    public IEnumerator Reset()
    {
        yield return new WaitForSeconds(2);

        CanReset = true;

        
    }
    public void Update()
    {
        if(StartVanish)
        {
            for (int i = 0; i < PlatformContainer.childCount; i++)
            {
                
                // The alpha step is frame-rate independent. With TimeToFade = 2, alpha falls 0.5
                // per second, so going from opaque to clear takes 2 seconds.
                ChildSprite[i].color -= new Color(0, 0, 0, Time.deltaTime / TimeToFade);
                Alpha = ChildSprite[i].color.a;
            }
            if (Alpha <= 0)
            {               
                // Turning the collider off drops the player through and stops collision callbacks
                // until the fade-in finishes.
                GetComponent<Collider2D>().enabled = false;
                StartCoroutine(Reset());
                StartVanish = false;
            }

            
        }

        if(CanReset)
        {
            if(!OnyOneTime)
            {
                for (int i = 0; i < PlatformContainer.childCount; i++)
                {
                    ChildSprite[i].color += new Color(0, 0, 0, Time.deltaTime / TimeToFade);
                    Alpha = ChildSprite[i].color.a;

                }
                if (Alpha >= 1)
                {
                    GetComponent<Collider2D>().enabled = true;                   
                    CanReset = false;
                }
            }
            

            
        }
        
        
        
    }
    public void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player")
            if(Player.transform.Find("Foot").position.y > GetComponent<Collider2D>().bounds.max.y && StartVanish == false)
                StartVanish = true;

    }
}
