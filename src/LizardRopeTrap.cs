/*
 * Moves the object back and forth along x between two x positions read from the child markers
 * "Max" and "Min" at start, and flips its x scale to match the direction of travel. The Left and
 * Right flags pick the current target, and reaching either end swaps them. If neither flag is set
 * in the inspector and the object is not at an end, it stays put.
 */
using UnityEngine;

[System.Serializable]
public class LizardRopeTrap : MonoBehaviour
{
    Transform Max;
    Transform Min;
    public float SPD;
    public bool Left;
    public bool Right;
    float MaxPosX;
    float MinPosX;


    //---------------
    //--{ Main }------
    //---------------

    public virtual void Start() {
        Max = transform.Find("Max");
        Min = transform.Find("Min");
        // Only the world x positions are cached. The markers are destroyed afterwards, because as
        // children they would otherwise move with the object.
        MaxPosX = Max.position.x;
        MinPosX = Min.position.x;
        Destroy(Max.gameObject);
        Destroy(Min.gameObject);
    }

    public virtual void Update() {
        if (Left)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(MinPosX, transform.position.y, transform.position.z), SPD * Time.deltaTime);
            // x scale is forced to 1 toward Min and to -1 toward Max. Any other scale magnitude on
            // x is overwritten.
            int x = 1;
            Vector3 newLocalScale = transform.localScale;
            newLocalScale.x = x;
            transform.localScale = newLocalScale;
        }
        // MoveTowards lands exactly on the target once it is within one step, so this equality is
        // reached and flips the direction.
        if(transform.position == new Vector3(MinPosX, transform.position.y, transform.position.z))
        {
            Right = true;
            Left = false;
        }

        if (Right)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(MaxPosX, transform.position.y, transform.position.z), SPD * Time.deltaTime);
            int x = -1;
            Vector3 newLocalScale = transform.localScale;
            newLocalScale.x = x;
            transform.localScale = newLocalScale;
        }
        if (transform.position == new Vector3(MaxPosX, transform.position.y, transform.position.z))
        {
            Right = false;
            Left = true;
        }
    }
}
