/*
 * Random lightning between the sibling markers Min and Max. Update adds up time while the current
 * bolt is hidden and calls ShowThunder once SpawnTime has passed. ShowThunder shows a 0.2 second
 * flash, places one of the first three bolts at a random x and restarts its animation. HideThunder
 * hides the bolt after its sound clip's length, then picks a new position, bolt, scale and delay.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Thunder : MonoBehaviour
{
    float RandX;
    Transform Max, Min;
    AudioSource AudioSource;
    public GameObject[] Thunders;
    float Count, SpawnTime;
    int RandomThunder;
    float RandScale;
    public GameObject Flash;
    int RandScaleX;

    void Start()
    {
        Max = transform.parent.Find("Max");
        Min = transform.parent.Find("Min");
        // The x range runs from Min's x plus 1 to Max's x minus 5; for example, Min 0 and Max 20
        // give 1 to 15.
        RandX = Random.Range(Min.localPosition.x + 1, Max.localPosition.x - 5);
        // The integer overload makes the first delay 4, 5 or 6 seconds; later delays use the float
        // overload and fall between 10 and 20 seconds.
        SpawnTime = Random.Range(4, 7);
        // Index 0, 1 or 2, so Thunders needs at least three entries.
        RandomThunder = Random.Range(0, 3);
        RandScale = Random.Range(0.7f, 1);
        // RandScaleX is -1, 0 or 1, and only -1 mirrors the bolt, so about one start in three is
        // flipped.
        RandScaleX = Random.Range(-1, 2);
        Thunders[RandomThunder].transform.localScale = new Vector2(RandScale, RandScale);
        if (RandScaleX == -1)
            Thunders[RandomThunder].transform.localScale = new Vector2(Thunders[RandomThunder].transform.localScale.x * -1, Thunders[RandomThunder].transform.localScale.y);

        Flash.GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 1);
    }

    IEnumerator HideThunder()
    {
        // Does nothing if the bolt is already inactive; otherwise it waits for the bolt's clip
        // length before hiding it.
        if (Thunders[RandomThunder].activeSelf == true)
        {
            yield return new WaitForSeconds(Thunders[RandomThunder].GetComponent<AudioSource>().clip.length);
            Thunders[RandomThunder].SetActive(false);
            RandX = Random.Range(Min.localPosition.x + 1, Max.localPosition.x - 5);
            SpawnTime = Random.Range(10f, 20f);
            RandomThunder = Random.Range(0, 3);
            RandScale = Random.Range(0.7f, 1);
            Count = 0;
        }

    }

    IEnumerator HideFlash()
    {
        yield return new WaitForSeconds(0.2f);
        Flash.SetActive(false);
    }

    public void ShowThunder()
    {
        Flash.SetActive(true);
        StartCoroutine(HideFlash());
        Thunders[RandomThunder].SetActive(true);
        Thunders[RandomThunder].transform.localPosition = new Vector3(RandX, Thunders[RandomThunder].transform.localPosition.y, Thunders[RandomThunder].transform.localPosition.z);
        Thunders[RandomThunder].GetComponent<Animator>().Play("Thunder", -1, 0);
        StartCoroutine(HideThunder());
    }

    void Update()
    {
        // Time adds up only while the current bolt is hidden, and HideThunder resets it to zero,
        // so each delay counts from the end of the previous bolt.
        if (Thunders[RandomThunder].activeSelf == false)
        {
            Count += Time.deltaTime;
            if (Count >= SpawnTime)
                ShowThunder();
        }
    }
}
