/*
 * Slides two notice panels in from the right and back out, and sets the title once from
 * GameSystem.Required. ShowLog1 and ShowLog2 fill a panel's image, text and colour and raise its
 * flag. The Hide methods only lower the flag, so the content stays in place while the panel slides
 * away. Update moves each panel toward local x 0 when its flag is raised and toward x 5.5
 * otherwise, so calls only set targets and the motion happens over later frames. ResetPos skips
 * that motion by snapping both panels out.
 */
using UnityEngine;

[System.Serializable]
public class InfoLogSystem : MonoBehaviour
{
    private GlobalVar Global;
    private GameSystem GameSystem;
    private TextMesh   LogTitle;

    //Log1
    private Transform Log1;
    private SpriteRenderer Log1Image;
    private TextMesh Log1Text;

    //Log2
    private Transform Log2;
    private SpriteRenderer Log2Image;
    private TextMesh Log2Text;

    private bool ActiveLog1 = false;
    private bool ActiveLog2 = false;
    public float Speed;

    
    public virtual void Start()
    {
        Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();

        // Needs the main camera to have a child named GameSystem by the time Start runs.
        GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();

        //Get all
        Log1 = transform.Find("Log1");
        Log1Image = Log1.Find("Image").GetComponent<SpriteRenderer>();
        Log1Text = Log1.Find("Text").GetComponent<TextMesh>();

        LogTitle = Log1.Find("Title").GetComponent<TextMesh>();
        LogTitle.text = GameSystem.Required;

        Log2 = transform.Find("Log2");
        Log2Image = Log2.Find("Image").GetComponent<SpriteRenderer>();
        Log2Text = Log2.Find("Text").GetComponent<TextMesh>();

        ScreenAdapter.RightAnchor(transform,0);
    }

    public virtual void ShowLog1(Sprite Image, string Text, Color32 C)
    {
        Log1Image.sprite = Image;
        Log1Text.color = C;
        Log1Text.text = Text;
        ActiveLog1 = true;
    }

    public virtual void ShowLog2(Sprite Image, string Text, Color32 C)
    {
        Log2Image.sprite = Image;
        Log2Text.color = C;
        Log2Text.text = Text;
        ActiveLog2 = true;
    }

    public virtual void HideLog1()
    {
        ActiveLog1 = false;
    }

    public virtual void HideLog2()
    {
        ActiveLog2 = false;
    }

    public virtual void ResetPos()
    {
        Vector3 a = Log1.localPosition;
        a.x = 5.5f;
        Log1.localPosition = a;

        Vector3 b = Log2.localPosition;
        b.x = 5.5f;
        Log2.localPosition = b;

        ActiveLog1 = false;
        ActiveLog2 = false;
    }

    public virtual void Update()
    {
        // Moves at most Speed units per second toward the target, keeping y and setting z to 10;
        // with a Speed of 11, for example, a panel covers the 5.5 units in half a second.
        if(ActiveLog1)
            Log1.localPosition = Vector3.MoveTowards(Log1.localPosition, new Vector3(0, Log1.localPosition.y, 10), Speed * Time.deltaTime);
        else
            Log1.localPosition = Vector3.MoveTowards(Log1.localPosition, new Vector3(5.5f, Log1.localPosition.y, 10), Speed * Time.deltaTime);

        if(ActiveLog2)
            Log2.localPosition = Vector3.MoveTowards(Log2.localPosition, new Vector3(0, Log2.localPosition.y, 10), Speed * Time.deltaTime);
        else
            Log2.localPosition = Vector3.MoveTowards(Log2.localPosition, new Vector3(5.5f, Log2.localPosition.y, 10), Speed * Time.deltaTime);

        ScreenAdapter.RightAnchor(transform,0);
    }
}
