/*
 * Acts as one row of the keyboard mapping list, reading state from its parent
 * KeyboardMappingScrollView. Each unpaused frame it fades fully in or out depending on whether it
 * lies between UpLimit and DownLimit. When its ID equals the view's IDCount, it sets the shared
 * title, and on Confirm or joystick A it shows the press-key prompt and sets the view's ButtonMap
 * flag to start a capture.
 */
using UnityEngine;

[System.Serializable]
public class KeyboardMappingButton : MonoBehaviour
{

    private GlobalVar Global;

    KeyboardMappingScrollView ScrollView;

    TextMesh Text;

    public int ID;


    public string ButtonText = string.Empty;
    public Transform UpLimit;
    public Transform DownLimit;

    public float StartPosY;

    SpriteRenderer SpriteRenderer;


    public bool MenuButton;


    TextMesh ControlTitle;


    // Use this for initialization
    public virtual void OnEnable()
    {
        Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();

        ScrollView = this.transform.parent.GetComponent<KeyboardMappingScrollView>();

        Text = this.transform.Find("Text").GetComponent<TextMesh>();

        ControlTitle = this.transform.parent.Find("Title").GetComponent<TextMesh>();

        SpriteRenderer = this.GetComponent<SpriteRenderer>();

        // Each enable returns the row to StartPosY, undoing any scroll offset.
        this.transform.localPosition = new Vector3(this.transform.localPosition.x, StartPosY, this.transform.localPosition.z);

    }

    public virtual void HideShow(int Index)
    {
        // Index becomes the alpha, so 1 shows and 0 hides both sprite and text.
        SpriteRenderer.color = new Color(SpriteRenderer.color.r, SpriteRenderer.color.g, SpriteRenderer.color.b, Index);
        Text.color = new Color(Text.color.r, Text.color.g, Text.color.b, Index);
    }

    public virtual void ChangeTitle()
    {

        if (!MenuButton)
            ControlTitle.text = ScrollView.GameSystem.GameControl;
        else
            ControlTitle.text = ScrollView.GameSystem.MenuControl;


    }

    // Update is called once per frame
    public virtual void Update()
    {

        if (!Global.Pause)
        {


            // The 0.02 margin also counts a row lying up to 0.02 beyond a limit as visible.
            if (this.transform.localPosition.y - 0.02f <= UpLimit.localPosition.y && this.transform.localPosition.y + 0.02f >= DownLimit.localPosition.y)
                HideShow(1);
            else
                HideShow(0);

            if (ID == ScrollView.IDCount)
            {
                ChangeTitle();
                // Skipped while a capture is already pending, so Confirm cannot restart it.
                if (ScrollView.ButtonMap == false)
                    if (Input.GetKeyDown(Global.GameControl.Confirm) || Input.GetButtonDown(Global.GameControl.JoystickButtonA))
                    {
                        Text.text = ScrollView.GameSystem.KeyboardPressKey;
                        ScrollView.MenuSoundEffect.SendMessage("PlayAudio", 1);
                        ScrollView.ButtonMap = true;
                    }
            }

        }

    }

    public virtual void Main()
    {
    }
}
