/*
 * When this drop enters an object tagged Ground, it plays the assigned sound and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class RemoveDrop : MonoBehaviour
{
    public AudioSource AudioSource; 

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Ground")
        {
            AudioSource.Play();
            Destroy(gameObject);
        }
    }
}
