/*
 * Scatters this object's child pieces with a random upward push at start. Each frame it fades
 * every child sprite by half an alpha unit per second, and destroys the whole object once the
 * first sprite is fully transparent.
 */
using UnityEngine;

[System.Serializable]
public class PlayerPieceForce : MonoBehaviour
{
    Rigidbody2D[] Rigidbody2D;
    SpriteRenderer[] SpriteRenderer;

    void Start()
    {
        Rigidbody2D = transform.GetComponentsInChildren<Rigidbody2D>();
        SpriteRenderer = transform.GetComponentsInChildren<SpriteRenderer>();
        // The integer Random.Range excludes its maximum, so the push is between -400 and 399 on x
        // and between 600 and 799 on y.
        for (var i = 0; i < transform.childCount; i++)
            Rigidbody2D[i].AddForce(new Vector2(Random.Range(-400, 400), Random.Range(600, 800)));
    }

    void Update()
    {
        for (var i = 0; i < transform.childCount; i++)
        {
            // Alpha falls by deltaTime / 2, so a sprite that starts at alpha 1 reaches 0 after
            // about two seconds.
            SpriteRenderer[i].color = new Color(SpriteRenderer[i].color.r, SpriteRenderer[i].color.g, SpriteRenderer[i].color.b, SpriteRenderer[i].color.a - Time.deltaTime / 2);

            if (SpriteRenderer[0].color.a <= 0)
                Destroy(gameObject);
        }
    }
}
