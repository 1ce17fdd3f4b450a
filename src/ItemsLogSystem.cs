/*
 * Queues sprite and text pairs with AddItem and turns them, one per SpawnItemLog call, into
 * ItemLog entries stacked so that each new one appears at the bottom. Spawned entries remove
 * themselves. When no children remain, Update clears the queues and resets Index so the next batch
 * starts from the first slot.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ItemsLogSystem : MonoBehaviour
{
    private GlobalVar Global;
    public GameObject ItemLog;
    private int Index;
    private Color32 TextColor;
    
    private List<Sprite> SpriteList = new List<Sprite>();
    private List<string> TextList = new List<string>();
    private List<GameObject> SpawnItemList = new List<GameObject>();


    public virtual void Start()
    {
        Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
        ScreenAdapter.LeftAnchor(transform,0);
    }

    public virtual void OnEnable()
    {
        ScreenAdapter.LeftAnchor(transform,0);
    }

    public virtual void AddItem(Sprite Sprite, string Text, Color32 TC)
    {
        SpriteList.Add(Sprite);
        TextList.Add(Text);
        // Each call overwrites the colour, so every entry spawned afterwards uses the colour given
        // most recently.
        TextColor = TC;
    }

    public virtual void ClearList()
    {
        for(int i = 0; i < SpawnItemList.Count; i++)
        {
            SpawnItemList[i] = null;
            SpriteList[i] = null;
            TextList[i] = null;
        }
        SpriteList.Clear();
        TextList.Clear();
        SpawnItemList.Clear();
        Index = 0;
    }


    /// <summary>
    /// Each call uses the queued entry at Index, so AddItem must have been called more times than
    /// SpawnItemLog since the last clear.
    /// </summary>
    public virtual void SpawnItemLog()
    {
        GameObject Item = (GameObject)Instantiate(ItemLog, Vector2.zero, Quaternion.identity);
        Item.transform.Find("Image").GetComponent<SpriteRenderer>().sprite = SpriteList[Index];
        Item.transform.Find("Text").GetComponent<TextMesh>().text = TextList[Index];
        Item.transform.Find("Text").GetComponent<TextMesh>().color = TextColor;
        Item.transform.parent = transform;
        Item.transform.localPosition = new Vector3(-5,0,10);
        Index += 1;

        //To pro topo
        for(int i = 0; i < SpawnItemList.Count; i++)
        {
            if(SpawnItemList[i] != null)
            {
                // Destroyed entries compare equal to null and are skipped. With no parent scaling,
                // an entry pushed up twice sits at local y 1.4, above ItemLog's default MaxY of
                // 1.2, and destroys itself.
                float YPos = SpawnItemList[i].transform.position.y + 0.7f;
                Vector3 Motor = SpawnItemList[i].transform.position; Motor.y = YPos;
                SpawnItemList[i].transform.position = Motor;
            }
        }

        //Fazer a lista de objetos
        SpawnItemList.Add(Item);
    }

    public virtual void Update()
    {
        if(!Global.Pause)
        {
        // This also drops any queued entries that have not been spawned yet.
        if(transform.childCount == 0 && Index != 0)
            ClearList();

        ScreenAdapter.LeftAnchor(transform,0);
        }
    }
}
