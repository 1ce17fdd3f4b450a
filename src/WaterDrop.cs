/*
 * Drips water at random intervals. Update counts time while the Animator's Drop flag is off. After
 * 5 to 12 seconds it turns the flag on and picks a new random delay. The timer resumes only after
 * EndDropAniamtion clears the flag. SpawnDrop creates a drop at DropPoint and hands it this
 * object's AudioSource.
 */
using UnityEngine;

public class WaterDrop : MonoBehaviour
{
    Animator Animator;
    public GameObject Drop;

    float TimeToSpawn;
    float Count;

    AudioSource AudioSource;
    public void Start()
    {
        Animator = GetComponent<Animator>();
        TimeToSpawn = Random.Range(5f, 12f);
        AudioSource = GetComponent<AudioSource>();
    }
    public void SpawnDrop()
    {
        var Spawn = Instantiate(Drop, transform.Find("DropPoint").position, Quaternion.identity);
        Spawn.GetComponent<RemoveDrop>().AudioSource = AudioSource;
    }
    public void EndDropAniamtion()
    {
        Animator.SetBool("Drop", false);
    }
    public void Update()
    {
        // The counter pauses while the drop animation plays, so drips never overlap.
        if(!Animator.GetBool("Drop"))
        {
            Count += Time.deltaTime;

            
            if(Count >= TimeToSpawn)
            {
                TimeToSpawn = Random.Range(5f, 12f);
                Count = 0;

                Animator.SetBool("Drop", true);

                
            }
        }
    }


}
