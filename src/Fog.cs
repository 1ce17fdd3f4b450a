/*
 * Drifts a fog sprite back and forth horizontally around its starting x. It moves at a random slow
 * speed toward a target 1 to 1.5 units to one side, then picks a new distance on the other side.
 */
using UnityEngine;

[System.Serializable]
public class Fog : MonoBehaviour
{
    float RandSPD;
    
    int Direction;
    
    float RandPoint;
    
    float StartPosX;

    public virtual void Start()
    {
        RandSPD = Random.Range(0.1f, 0.2f);
        RandPoint = Random.Range(1f, 1.5f);
        StartPosX = transform.position.x;
        
        // The integer range is 0 to 100, and 51 of those 101 values are at least 50, so rightward
        // is marginally more likely.
        if (Random.Range(0, 101) >= 50)
            Direction = 1;
        else
            Direction = -1;
    }
    
    public virtual void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position,new Vector3(StartPosX + (RandPoint * Direction), transform.position.y, transform.position.z), RandSPD * Time.deltaTime);

        // The target is only reached exactly because MoveTowards lands on it once the remaining
        // distance is smaller than one step.
        if (transform.position == new Vector3(StartPosX + (RandPoint * Direction), transform.position.y, transform.position.z))
        {
            RandPoint = Random.Range(1f, 1.5f);
            Direction *= -1;
        }
    }
}
