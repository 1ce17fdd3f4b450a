/*
 * Rising spirit sprite: it starts at a random scale between 0.7 and 1, moves up SPD units per
 * second and loses SPD / AlphaValue alpha per second, then destroys itself at zero alpha.
 */
using UnityEngine;

[System.Serializable]
public class SpiritEffect : MonoBehaviour
{
    SpriteRenderer Sprite;
    public float SPD, AlphaValue;
    float RandScale;

    void Start()
    {
        Sprite = GetComponent<SpriteRenderer>();
        RandScale = Random.Range(0.7f, 1);
        transform.localScale = new Vector2(RandScale, RandScale);
    }

    void Update()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y + SPD * Time.deltaTime, transform.position.z);
        // Example: SPD 1 and AlphaValue 2 lose 0.5 alpha per second, so a fully opaque spirit
        // lasts two seconds.
        Sprite.color = new Color(Sprite.color.r, Sprite.color.g, Sprite.color.b, Sprite.color.a - (SPD / AlphaValue) * Time.deltaTime);

        if (Sprite.color.a <= 0)
            Destroy(gameObject);
    }
}
