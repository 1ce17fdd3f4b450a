/*
 * Each frame sets this body's horizontal velocity to zero and keeps its vertical velocity, so the
 * object only moves straight up or down.
 */
using UnityEngine;

[System.Serializable]
public class PlayerWeponsFall : MonoBehaviour
{
    Rigidbody2D Rigidbody2D;

    void Start()
    {
        Rigidbody2D = GetComponent<Rigidbody2D>();

    }

    void Update()
    {
        var speed = 0;
        Rigidbody2D.velocity = new Vector2(speed, Rigidbody2D.velocity.y);
    }
}
