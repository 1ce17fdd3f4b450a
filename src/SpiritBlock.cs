/*
 * Barrier that keeps spawning rising spirit sprites. In candle-puzzle mode it opens when every
 * candle's flame state matches the solution. Start destroys it at once if its one-based ID is
 * already marked solved in the save. On a match it turns off its collider, removes the
 * audio-distance component, records the solve and plays the completion sound. It then fades its
 * own audio and the fog sprites, and destroys itself when the first fog is transparent.
 */
using UnityEngine;

[System.Serializable]
public class SpiritBlock : MonoBehaviour
{
    GlobalVar Global;
    AudioSource Audio;
    Transform SpawnPoint;
    public int ID;
    public GameObject Spirit;
    public float SpawnTime, SpiritAlphaValue;
    float Count;
    public bool CandleEnigma;
    public GameObject[] Candle, Fog;
    public bool[] CandleSolution;
    int CountCandle;
    private bool EnigmaComplete;

    public SpiritBlock()
    {
        SpawnTime = 1;
    }

    void Start()
    {
        Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
        SpawnPoint = transform.Find("SpawnPoint");
        Audio = GetComponent<AudioSource>();

        // ID is one-based: ID 1 reads slot 0, and ID 0 would index out of range.
        if (Global.GameData.SpiritBlocks[ID - 1] == true)
            Destroy(gameObject);
    }

    void Update()
    {
        GameObject SpiritObject;

        if (!EnigmaComplete)
        {
            Count += Time.deltaTime;
            if (Count >= SpawnTime)
            {
                // Spawn x varies by up to 0.3 units either side of the spawn point. Each spirit
                // gets this block's alpha value and is parented here, so it is removed together
                // with the block.
                SpiritObject = (GameObject)Instantiate(Spirit, new Vector3(SpawnPoint.position.x + Random.Range(-0.3f, 0.3f), SpawnPoint.position.y, 0.01f), Quaternion.identity);
                SpiritObject.GetComponent<SpiritEffect>().AlphaValue = SpiritAlphaValue;
                SpiritObject.transform.parent = transform;
                Count = 0;
            }
        }

        if (CandleEnigma && !EnigmaComplete)
        {
            // Candle and CandleSolution must have the same length and order, since each candle is
            // compared with the solution entry at the same index.
            for (int i = 0; i < Candle.Length; i++)
                if (Candle[i].GetComponent<EnigmaCandle>().FlameActive == CandleSolution[i])
                    CountCandle++;

            if (CountCandle == Candle.Length)
            {
                GetComponent<Collider2D>().enabled = false;
                Destroy(GetComponent<AudioDistance>());
                Global.GameData.SpiritBlocks[ID - 1] = true;
                Camera.main.transform.Find("EnigmaComplete").GetComponent<AudioSource>().Play();
                EnigmaComplete = true;
            }
            // Reset every frame, so the count reflects only the current frame's check.
            CountCandle = 0;
        }

        if (CandleEnigma && EnigmaComplete)
        {
            // Volume and fog alpha both fall by half a unit per second, so a fog that starts at
            // alpha 1 is gone after about two seconds.
            Audio.volume = Audio.volume - Time.deltaTime / 2;
            for (int i = 0; i < Fog.Length; i++)
            {
                float a = Fog[i].GetComponent<SpriteRenderer>().color.a - Time.deltaTime / 2;
                Color b = Fog[i].GetComponent<SpriteRenderer>().color;
                b.a = a;
                Fog[i].GetComponent<SpriteRenderer>().color = b;

                if (Fog[0].GetComponent<SpriteRenderer>().color.a <= 0)
                    Destroy(gameObject);
            }
        }

    }
}
