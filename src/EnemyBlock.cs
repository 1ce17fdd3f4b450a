/*
 * Blocks a passage until a group of enemies is defeated, and records in the save data that it was
 * cleared. Start removes the block at once if its SpiritBlocks flag is already set. Otherwise
 * Update spawns rising spirit sprites and counts the enemies still alive. When none are left it
 * fades its sound and fog, runs the one-time clearing steps guarded by Remove, and destroys itself
 * once the first fog sprite's alpha reaches 0.
 */
using UnityEngine;

[System.Serializable]
public class EnemyBlock : MonoBehaviour
{
    GlobalVar Global;
    
    AudioSource Audio;
    Transform SpawnPoint;
    
    public System.Int32 ID;
    public GameObject[] Enemys;

    int EnemyCount;
    bool Remove;
    
    public GameObject Spirit;
    public  float SpawnTime = 1;
    
    public float SpiritAlphaValue;

    float Count;
    
    public GameObject[] Fog;
    
    public System.Boolean PlayAudio;


    public virtual void Start()
    {
        Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
        SpawnPoint = transform.Find("SpawnPoint");
        Audio = GetComponent<AudioSource>();

        // ID is 1-based, so ID 1 reads SpiritBlocks[0]; that array has 100 entries.
        if (Global.GameData.SpiritBlocks[ID - 1])
        {
            MonoBehaviour.Destroy(this.gameObject);
        }
    }
    
    public virtual void Update()
    {
        if (!Remove)
        {
            Count += Time.deltaTime;

            // Count adds up frame time, so with SpawnTime 1 a spirit appears about once a second.
            if (Count >= SpawnTime)
            {
                // The spirit spawns at SpawnPoint with x shifted by up to 0.3 either way and is
                // parented to the block.
                var GO = (GameObject) MonoBehaviour.Instantiate(Spirit,
                    new Vector3(SpawnPoint.position.x + Random.Range(-0.3f, 0.3f), SpawnPoint.position.y, 0.01f),
                    Quaternion.identity);

                GO.GetComponent<SpiritEffect>().AlphaValue = this.SpiritAlphaValue;
                GO.transform.parent = transform;
                Count = 0;
            }

            // The count is rebuilt every frame; an enemy counts only if it is active and its
            // Animator "Death" bool is false. Once Remove is set this block no longer runs,
            // EnemyCount stays 0, and the fade below continues every frame.
            EnemyCount = 0;
            
            for (int x = 0; x < Enemys.Length; x++)
            {
                if (Enemys[x].activeSelf && !Enemys[x].GetComponent<Animator>().GetBool("Death"))
                {
                    EnemyCount++;
                }
            }
        }

        if (EnemyCount == 0)
        {
            // Volume and each fog alpha drop by half a unit per second, so starting from 1 they
            // reach 0 in about two seconds.
            Audio.volume -= Time.deltaTime/2;
            
            for (int x = 0; x < this.Fog.Length; x++)
            {
                var Value = this.Fog[x].GetComponent<SpriteRenderer>().color.a - Time.deltaTime/2;
                var Color = this.Fog[x].GetComponent<SpriteRenderer>().color;

                Color.a = Value;
                this.Fog[x].GetComponent<SpriteRenderer>().color = Color;
                
                if (this.Fog[0].GetComponent<SpriteRenderer>().color.a == 0)
                    Destroy(this.gameObject);
            }
            
            if (!Remove)
            {
                GetComponent<Collider2D>().enabled = false;
                Destroy(GetComponent<AudioDistance>());

                if (this.PlayAudio)
                    Camera.main.transform.Find("EnigmaComplete").GetComponent<AudioSource>().Play();
                
                Global.GameData.SpiritBlocks[ID - 1] = true;
                Remove = true;
            }
        }
    }
}
