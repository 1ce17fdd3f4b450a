/*
 * Exposes one public method that destroys the object it is attached to.
 */
using UnityEngine;

[System.Serializable]
public class RemoveEndAnim : MonoBehaviour
{
    public void Remove()
    {
        Destroy(gameObject);
    }
}
