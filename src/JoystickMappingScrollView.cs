/*
 * Drives a vertically scrolling joystick-remapping menu. On enable it copies the joystick bindings
 * from Global.GameControl into private working strings and writes them onto the row labels in
 * Buttons. Each Update, Controls moves a 1-based selection IDCount with auto-repeat, while
 * coroutines slide the highlight or scroll the rows and wrap at either end. When MapButton is
 * true, navigation stops and the next joystick control reported by InputX is stored in the field
 * for the selected row. MapComplete then settles conflicts between axis and button bindings and
 * relabels the rows. Back writes the working copies to Global.GameControl, saves them and returns
 * to the option menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class JoystickMappingScrollView : MonoBehaviour
{

    /// <summary>
    /// Source of the bindings read in OnEnable and the target they are written back to on Back;
    /// found by object name on every enable.
    /// </summary>
    private GlobalVar Global;

    /// <summary>
    /// Found under the main camera in OnEnable; supplies the JoypadMapping, Connected and
    /// Disconnected text used for the title.
    /// </summary>
    public GameSystem GameSystem;

    /// <summary>
    /// Highlight bar whose local y marks the selected row; it moves between the UpLimit and
    /// DownLimit children, and Cursor is always set to the same y after a move.
    /// </summary>
    private Transform SelectLight;
    private Transform Cursor;

    /// <summary>
    /// Rows in display order. Entry k-1 is the row for IDCount k, and SetButtonsName indexes up to
    /// entry 15, so at least 16 entries are needed.
    /// </summary>
    public List<GameObject> Buttons = new List<GameObject>();

    /// <summary>
    /// Receives PlayAudio messages with a clip index: 2 for a step, 1 for a reset or finished
    /// capture, 6 for leaving the menu.
    /// </summary>
    public GameObject MenuSoundEffect;

    /// <summary>
    /// Pulsed by ArrowsBehaviour to show the direction of each step.
    /// </summary>
    private Transform UpArrow;
    private Transform DownArrow;

    private TextMesh Title;
    private TextMesh ButtonCount;

    /// <summary>
    /// 1-based index of the selected row, kept between 1 and AllButtons by Controls and MoveEndTop;
    /// it also chooses which binding a capture overwrites.
    /// </summary>
    public int IDCount = 1;

    /// <summary>
    /// Vertical spacing between rows; each step moves either the highlight or every row by this
    /// amount.
    /// </summary>
    public float DistanceY;

    /// <summary>
    /// Number of rows that fit between the limits; when AllButtons exceeds it, wrapping scrolls the
    /// whole list by DistanceY times the difference.
    /// </summary>
    public int VisibleButton;

    /// <summary>
    /// Direction set by Controls: 1 for up, -1 for down, 0 once every input is released.
    /// </summary>
    private int MoveV;

    /// <summary>
    /// Pressed blocks further steps until Count, the time held since the last step, reaches 0.18
    /// seconds.
    /// </summary>
    bool Pressed;
    float Count;

    int AllButtons;

    /// <summary>
    /// While true, navigation, reset and back are skipped and Update waits for a joystick control
    /// to bind to the selected row.
    /// </summary>
    public bool MapButton;
    /// <summary>
    /// Set during MapComplete's 0.1 second delay so input in that window is not captured a second
    /// time.
    /// </summary>
    bool EndMap;


    /// <summary>
    /// Working copies edited by this menu; Global.GameControl changes only when the menu is left
    /// with Back. The string "None" marks an unbound control and is what DPadCheck and RTCheck test
    /// against.
    /// </summary>
    string JoystickButtonA = string.Empty;
    string JoystickButtonX = string.Empty;
    string JoystickButtonY = string.Empty;
    string JoystickButtonB = string.Empty;
    string JoystickButtonLB = string.Empty;
    string JoystickButtonRB = string.Empty;
    string JoystickButtonRT = string.Empty;
    string JoystickButtonRTButton = string.Empty;

    string JoystickDPadX = string.Empty;
    string JoystickDPadY = string.Empty;

    string JoystickButtonStart = string.Empty;
    string JoystickButtonBack = string.Empty;

    string JoystickDPadRight = string.Empty;
    string JoystickDPadLeft = string.Empty;
    string JoystickDPadUp = string.Empty;
    string JoystickDPadDown = string.Empty;



    /// <summary>
    /// Values restored by the Other key or the joystick Y button; like any edit, they are kept only
    /// if the menu is then left with Back.
    /// </summary>
    string JoystickButtonADefault = "Joystick Button 0";
    string JoystickButtonXDefault = "Joystick Button 2";
    string JoystickButtonYDefault = "Joystick Button 3";
    string JoystickButtonBDefault = "Joystick Button 1";
    string JoystickButtonLBDefault = "Joystick Button 4";
    string JoystickButtonRBDefault = "Joystick Button 5";
    string JoystickButtonRTDefault = "Joystick Axis 10";
    string JoystickButtonRTButtonDefault = "None";

    string JoystickDPadXDefault = "Joystick Axis 6";
    string JoystickDPadYDefault = "Joystick Axis 7";

    string JoystickButtonStartDefault = "Joystick Button 7";
    string JoystickButtonBackDefault = "Joystick Button 6";

    string JoystickDPadRightDefault = "None";
    string JoystickDPadLeftDefault = "None";
    string JoystickDPadUpDefault = "None";
    string JoystickDPadDownDefault = "None";



    // Use this for initialization 
    public virtual void OnEnable()
    {
        Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();

        GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();

        SelectLight = this.transform.Find("SelectLight");
        Cursor = this.transform.Find("Cursor");
        UpArrow = this.transform.Find("ArrowUp");
        DownArrow = this.transform.Find("ArrowDown");
        ButtonCount = this.transform.Find("ButtonCount").GetComponent<TextMesh>();
        Title = this.transform.Find("BG").Find("Title").GetComponent<TextMesh>();
        ScreenAdapter.LeftAnchor(this.transform.Find("BG").Find("Effect1"), 2.6f);
        ScreenAdapter.RightAnchor(this.transform.Find("BG").Find("Effect2"), 2.6f);
        //Get Number of buttons
        AllButtons = Buttons.Count;
        // Every enable starts on the first row, with the highlight placed at UpLimit.
        IDCount = 1;

        SelectLight.localPosition = new Vector3(SelectLight.localPosition.x, this.transform.Find("UpLimit").localPosition.y, SelectLight.localPosition.z);
        Cursor.localPosition = new Vector3(Cursor.localPosition.x, SelectLight.localPosition.y, Cursor.localPosition.z);

        // Counter text in the form selected/total, e.g. 1/16.
        ButtonCount.text = IDCount + "/" + AllButtons;

        // Bindings are reloaded from Global on each enable, so edits discarded without Back do not
        // survive.
        JoystickButtonA = Global.GameControl.JoystickButtonA;
        JoystickButtonX = Global.GameControl.JoystickButtonX;
        JoystickButtonY = Global.GameControl.JoystickButtonY;
        JoystickButtonB = Global.GameControl.JoystickButtonB;
        JoystickButtonLB = Global.GameControl.JoystickButtonLB;
        JoystickButtonRB = Global.GameControl.JoystickButtonRB;
        JoystickButtonRT = Global.GameControl.JoystickButtonRT;
        JoystickButtonRTButton = Global.GameControl.JoystickButtonRTButton;

        JoystickDPadX = Global.GameControl.JoystickDPadX;
        JoystickDPadY = Global.GameControl.JoystickDPadY;

        JoystickDPadRight = Global.GameControl.JoystickDPadRight;
        JoystickDPadLeft = Global.GameControl.JoystickDPadLeft;
        JoystickDPadUp = Global.GameControl.JoystickDPadUp;
        JoystickDPadDown = Global.GameControl.JoystickDPadDown;

        JoystickButtonStart = Global.GameControl.JoystickButtonStart;
        JoystickButtonBack = Global.GameControl.JoystickButtonBack;

        // Must run after the copies above so the labels show the stored bindings.
        SetButtonsName();

    }

    /// <summary>
    /// Writes each working binding into the Text child of its row. This order defines the
    /// row-to-binding mapping the capture switches in Update rely on: row 7 is the RT axis, rows 9
    /// and 10 are the D-pad axes.
    /// </summary>
    public virtual void SetButtonsName()
    {
        Buttons[0].transform.Find("Text").GetComponent<TextMesh>().text = JoystickButtonA;
        Buttons[1].transform.Find("Text").GetComponent<TextMesh>().text = JoystickButtonX;
        Buttons[2].transform.Find("Text").GetComponent<TextMesh>().text = JoystickButtonY;
        Buttons[3].transform.Find("Text").GetComponent<TextMesh>().text = JoystickButtonB;
        Buttons[4].transform.Find("Text").GetComponent<TextMesh>().text = JoystickButtonLB;
        Buttons[5].transform.Find("Text").GetComponent<TextMesh>().text = JoystickButtonRB;
        Buttons[6].transform.Find("Text").GetComponent<TextMesh>().text = JoystickButtonRT;
        Buttons[7].transform.Find("Text").GetComponent<TextMesh>().text = JoystickButtonRTButton;
        Buttons[8].transform.Find("Text").GetComponent<TextMesh>().text = JoystickDPadX;
        Buttons[9].transform.Find("Text").GetComponent<TextMesh>().text = JoystickDPadY;
        Buttons[10].transform.Find("Text").GetComponent<TextMesh>().text = JoystickDPadRight;
        Buttons[11].transform.Find("Text").GetComponent<TextMesh>().text = JoystickDPadLeft;
        Buttons[12].transform.Find("Text").GetComponent<TextMesh>().text = JoystickDPadUp;
        Buttons[13].transform.Find("Text").GetComponent<TextMesh>().text = JoystickDPadDown;
        Buttons[14].transform.Find("Text").GetComponent<TextMesh>().text = JoystickButtonStart;
        Buttons[15].transform.Find("Text").GetComponent<TextMesh>().text = JoystickButtonBack;
    }

    /// <summary>
    /// Applies one step after Controls has already changed IDCount: Index 1 moves down, -1 moves
    /// up. While the highlight has not reached the limit it moves by DistanceY; once it is at the
    /// limit, every row scrolls the opposite way by DistanceY instead, so the next row slides under
    /// a fixed highlight. The move happens at the end of the frame.
    /// </summary>
    public virtual IEnumerator MoveAllButton(int Index)
    {
        yield return new WaitForEndOfFrame();

        if (Index == 1)
        {
            if (SelectLight.localPosition.y > this.transform.Find("DownLimit").localPosition.y)
            {
                SelectLight.localPosition = new Vector3(SelectLight.localPosition.x, SelectLight.localPosition.y - DistanceY, SelectLight.localPosition.z);
            }
            else
            {
                for (int i = 0; i < Buttons.Count; i++)
                    if (Index == 1)
                    {
                        Buttons[i].transform.localPosition = new Vector3(Buttons[i].transform.localPosition.x, Buttons[i].transform.localPosition.y + DistanceY, Buttons[i].transform.localPosition.z);
                    }
            }

        }

        if (Index == -1)
        {
            if (SelectLight.localPosition.y < this.transform.Find("UpLimit").localPosition.y)
            {
                SelectLight.localPosition = new Vector3(SelectLight.localPosition.x, SelectLight.localPosition.y + DistanceY, SelectLight.localPosition.z);
            }
            else
            {
                // Scrolling rows down by DistanceY brings the row above into the highlight at
                // UpLimit.
                for (int i = 0; i < Buttons.Count; i++)
                {
                    Buttons[i].transform.localPosition = new Vector3(Buttons[i].transform.localPosition.x, Buttons[i].transform.localPosition.y - DistanceY, Buttons[i].transform.localPosition.z);
                }
            }
        }

        // Cursor follows the highlight and the counter shows the IDCount already set by Controls.
        Cursor.localPosition = new Vector3(Cursor.localPosition.x, SelectLight.localPosition.y, Cursor.localPosition.z);
        ButtonCount.text = IDCount + "/" + AllButtons;

    }

    /// <summary>
    /// Wraps the selection: Index 1 jumps from the first row to the last, -1 jumps from the last
    /// row to the first.
    /// </summary>
    public virtual IEnumerator MoveEndTop(int Index)
    {
        yield return new WaitForEndOfFrame();

        if (Index == 1)
        {
            // Example: with 16 rows and VisibleButton 8, every row moves up by 8 * DistanceY and
            // the highlight is parked at DownLimit.
            if (AllButtons > VisibleButton)
            {
                IDCount = AllButtons;
                SelectLight.localPosition = new Vector3(SelectLight.localPosition.x, this.transform.Find("DownLimit").localPosition.y, SelectLight.localPosition.z);

                for (int i = 0; i < Buttons.Count; i++)
                {
                    Buttons[i].transform.localPosition = new Vector3(Buttons[i].transform.localPosition.x, Buttons[i].transform.localPosition.y + DistanceY * (AllButtons - VisibleButton), Buttons[i].transform.localPosition.z);
                }
            }
            else
            {
                // A list that fits needs no scrolling, so the highlight goes straight to the last
                // row's local y.
                SelectLight.localPosition = new Vector3(SelectLight.localPosition.x, Buttons[AllButtons - 1].transform.localPosition.y, SelectLight.localPosition.z);
                IDCount = AllButtons;
            }

        }

        if (Index == -1)
        {
            SelectLight.localPosition = new Vector3(SelectLight.localPosition.x, this.transform.Find("UpLimit").localPosition.y, SelectLight.localPosition.z);
            IDCount = 1;

            // Rows move back down by the same amount so the first row returns under UpLimit; with
            // no scrolling only the highlight moves.
            if (AllButtons > VisibleButton)
            {
                for (int i = 0; i < Buttons.Count; i++)
                {
                    Buttons[i].transform.localPosition = new Vector3(Buttons[i].transform.localPosition.x, Buttons[i].transform.localPosition.y - DistanceY * (AllButtons - VisibleButton), Buttons[i].transform.localPosition.z);
                }
            }

        }

        Cursor.localPosition = new Vector3(Cursor.localPosition.x, SelectLight.localPosition.y, Cursor.localPosition.z);
        ButtonCount.text = IDCount + "/" + AllButtons;

    }

    /// <summary>
    /// Index 1 pulses the up arrow and -1 the down arrow, enlarging it to 1.1 for 0.15 seconds and
    /// then restoring scale 1.
    /// </summary>
    public virtual IEnumerator ArrowsBehaviour(int Index)
    {

        if (Index == 1)
        {
            UpArrow.localScale = new Vector2(1.1f, 1.1f);
            yield return new WaitForSeconds(0.15f);
            UpArrow.localScale = new Vector2(1, 1);
        }

        if (Index == -1)
        {
            DownArrow.localScale = new Vector2(1.1f, 1.1f);
            yield return new WaitForSeconds(0.15f);
            DownArrow.localScale = new Vector2(1, 1);

        }

    }

    /// <summary>
    /// Merges keyboard keys, the Vertical axis and the D-pad axis or buttons into MoveV, then turns
    /// a held direction into repeated steps.
    /// </summary>
    public virtual void Controls()
    {

        if (Input.GetKey(Global.GameControl.Up) || Input.GetAxis("Vertical") > 0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) > 0.5f || Input.GetButton(Global.GameControl.JoystickDPadUp))
            MoveV = 1;

        // Checked after the up test, so down wins when both are held in the same frame.
        if (Input.GetKey(Global.GameControl.Down) || Input.GetAxis("Vertical") < -0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) < -0.5f || Input.GetButton(Global.GameControl.JoystickDPadDown))
            MoveV = -1;

        // MoveV resets only when every source is fully released; a Vertical value between 0 and
        // 0.5 in size matches none of the three tests, so MoveV keeps its previous value.
        if (!Input.GetKey(Global.GameControl.Up) && !Input.GetKey(Global.GameControl.Down) && Input.GetAxisRaw("Vertical") == 0 && Input.GetAxis(Global.GameControl.JoystickDPadY) == 0 && !Input.GetButton(Global.GameControl.JoystickDPadUp) && !Input.GetButton(Global.GameControl.JoystickDPadDown))
            MoveV = 0;


        // Down: the first frame of a hold steps at once, then Count gathers frame time and after
        // 0.18 seconds clears Pressed so the next frame steps again. On the last row it wraps to
        // the top instead of incrementing.
        if (MoveV < 0)
        {
            if (!Pressed)
            {
                if (IDCount < AllButtons)
                {
                    IDCount++;
                    StartCoroutine(ArrowsBehaviour(-1));
                    StartCoroutine(MoveAllButton(1));
                }
                else
                    StartCoroutine(MoveEndTop(-1));

                // The step sound plays for both a normal step and a wrap.
                MenuSoundEffect.SendMessage("PlayAudio", 2);
                Pressed = true;
            }
            Count += Time.deltaTime;
            if (Count >= 0.18f)
            {
                Pressed = false;
                Count = 0;
            }
        }

        // Up mirrors the down case, wrapping from row 1 to the last row.
        if (MoveV > 0)
        {
            if (!Pressed)
            {
                if (IDCount > 1)
                {
                    IDCount--;
                    StartCoroutine(ArrowsBehaviour(1));
                    StartCoroutine(MoveAllButton(-1));
                }
                else
                    StartCoroutine(MoveEndTop(1));

                MenuSoundEffect.SendMessage("PlayAudio", 2);
                Pressed = true;
            }
            Count += Time.deltaTime;
            if (Count >= 0.18f)
            {
                Pressed = false;
                Count = 0;
            }
        }

        // Releasing clears the timer so the next press steps immediately.
        if (MoveV == 0)
        {
            Pressed = false;
            Count = 0;
        }

    }

    /// <summary>
    /// Finishes a capture. Axis is true when an axis was bound and false for a button. EndMap stays
    /// set through the 0.1 second wait so Update ignores further input; afterwards conflicts are
    /// settled, labels refreshed and mapping mode left.
    /// </summary>
    public virtual IEnumerator MapComplete(bool Axis)
    {
        EndMap = true;
        MenuSoundEffect.SendMessage("PlayAudio", 1);
        yield return new WaitForSeconds(0.1f);
        // Both checks run after every capture, whichever row was mapped.
        DPadCheck(Axis);
        RTCheck(Axis);
        SetButtonsName();
        MapButton = false;
        EndMap = false;

    }

    /// <summary>
    /// Keeps the D-pad bound either as axes or as buttons. With false, an axis is cleared only when
    /// both buttons of its pair are bound; for example, Right and Left both set clears DPadX. With
    /// true, any bound axis clears both buttons of its pair.
    /// </summary>
    public virtual void DPadCheck(bool DPadAxis)
    {
        if (!DPadAxis)
        {
            if (JoystickDPadRight != "None" && JoystickDPadLeft != "None")
                JoystickDPadX = "None";

            if (JoystickDPadUp != "None" && JoystickDPadDown != "None")
                JoystickDPadY = "None";
        }
        else
        {
            if (JoystickDPadX != "None")
            {
                JoystickDPadRight = "None";
                JoystickDPadLeft = "None";
            }

            if (JoystickDPadY != "None")
            {
                JoystickDPadUp = "None";
                JoystickDPadDown = "None";
            }
        }
    }

    /// <summary>
    /// Keeps the right trigger bound either as an axis or as a button: with true, a bound RT axis
    /// clears the RT button; with false, a bound RT button clears the RT axis.
    /// </summary>
    public virtual void RTCheck(bool Axis)
    {
        if (Axis)
        {
            if (JoystickButtonRT != "None")
                JoystickButtonRTButton = "None";
        }
        else
        {
            if (JoystickButtonRTButton != "None")
                JoystickButtonRT = "None";
        }
    }

    public virtual void Update()
    {

        // The title is refreshed every frame so it tracks joystick connection changes.
        if (InputX.JoystickConnected)
            Title.text = GameSystem.JoypadMapping + ": " + GameSystem.Connected;
        else
            Title.text = GameSystem.JoypadMapping + ": " + GameSystem.Disconnected;


        if (!MapButton)
        {
            Controls();

            // Resets only the working copies and labels, not Global.
            if (Input.GetKeyDown(Global.GameControl.Other) || Input.GetButtonDown(Global.GameControl.JoystickButtonY))
            {
                MenuSoundEffect.SendMessage("PlayAudio", 1);
                JoystickButtonA = JoystickButtonADefault;
                JoystickButtonX = JoystickButtonXDefault;
                JoystickButtonY = JoystickButtonYDefault;
                JoystickButtonB = JoystickButtonBDefault;
                JoystickButtonLB = JoystickButtonLBDefault;
                JoystickButtonRB = JoystickButtonRBDefault;
                JoystickButtonRT = JoystickButtonRTDefault;
                JoystickButtonRTButton = JoystickButtonRTButtonDefault;


                JoystickDPadX = JoystickDPadXDefault;
                JoystickDPadY = JoystickDPadYDefault;

                JoystickDPadRight = JoystickDPadRightDefault;
                JoystickDPadLeft = JoystickDPadLeftDefault;
                JoystickDPadUp = JoystickDPadUpDefault;
                JoystickDPadDown = JoystickDPadDownDefault;

                JoystickButtonStart = JoystickButtonStartDefault;
                JoystickButtonBack = JoystickButtonBackDefault;

                SetButtonsName();
            }


            if (Input.GetKeyDown(Global.GameControl.Back) || Input.GetButtonDown(Global.GameControl.JoystickButtonB))
            {

                MenuSoundEffect.SendMessage("PlayAudio", 6);
                // Called with true so a bound D-pad axis takes priority over D-pad buttons in what
                // is saved.
                DPadCheck(true);

                Global.GameControl.JoystickButtonA = JoystickButtonA;
                Global.GameControl.JoystickButtonX = JoystickButtonX;
                Global.GameControl.JoystickButtonY = JoystickButtonY;
                Global.GameControl.JoystickButtonB = JoystickButtonB;
                Global.GameControl.JoystickButtonLB = JoystickButtonLB;
                Global.GameControl.JoystickButtonRB = JoystickButtonRB;
                Global.GameControl.JoystickButtonRT = JoystickButtonRT;
                Global.GameControl.JoystickButtonRTButton = JoystickButtonRTButton;


                Global.GameControl.JoystickDPadX = JoystickDPadX;
                Global.GameControl.JoystickDPadY = JoystickDPadY;

                Global.GameControl.JoystickDPadRight = JoystickDPadRight;
                Global.GameControl.JoystickDPadLeft = JoystickDPadLeft;
                Global.GameControl.JoystickDPadUp = JoystickDPadUp;
                Global.GameControl.JoystickDPadDown = JoystickDPadDown;

                Global.GameControl.JoystickButtonStart = JoystickButtonStart;
                Global.GameControl.JoystickButtonBack = JoystickButtonBack;

                // Runs only after every field has been copied into Global.GameControl.
                Global.SaveControls();

                // Hands control to the sibling OptionMenu and disables this menu.
                this.transform.parent.Find("OptionMenu").gameObject.SetActive(true);
                this.gameObject.SetActive(false);
            }


        }

        // Button capture: the result of GetJoystikeControl(true, false) feeds the button rows and
        // MapComplete(false). It is called again in each case, not cached.
        if (MapButton && InputX.GetJoystikeControl(true, false) != null && EndMap == false)
        {
            // Case numbers are IDCount values and follow the row order in SetButtonsName.
            switch (IDCount)
            {
                case 1:
                    JoystickButtonA = InputX.GetJoystikeControl(true, false);
                    break;
                case 2:
                    JoystickButtonX = InputX.GetJoystikeControl(true, false);
                    break;
                case 3:
                    JoystickButtonY = InputX.GetJoystikeControl(true, false);
                    break;
                case 4:
                    JoystickButtonB = InputX.GetJoystikeControl(true, false);
                    break;
                case 5:
                    JoystickButtonLB = InputX.GetJoystikeControl(true, false);
                    break;
                case 6:
                    JoystickButtonRB = InputX.GetJoystikeControl(true, false);
                    break;
                case 8:
                    JoystickButtonRTButton = InputX.GetJoystikeControl(true, false);
                    break;
                case 11:
                    JoystickDPadRight = InputX.GetJoystikeControl(true, false);
                    break;
                case 12:
                    JoystickDPadLeft = InputX.GetJoystikeControl(true, false);
                    break;
                case 13:
                    JoystickDPadUp = InputX.GetJoystikeControl(true, false);
                    break;
                case 14:
                    JoystickDPadDown = InputX.GetJoystikeControl(true, false);
                    break;
                case 15:
                    JoystickButtonStart = InputX.GetJoystikeControl(true, false);
                    break;
                case 16:
                    JoystickButtonBack = InputX.GetJoystikeControl(true, false);
                    break;

            }

            // Axis rows are excluded, so a button pressed while an axis row is selected binds
            // nothing and capture keeps waiting.
            if (IDCount != 7 && IDCount != 9 && IDCount != 10)
                StartCoroutine(MapComplete(false));

        }


        // Axis capture: the result of GetJoystikeControl(false, true) feeds only rows 7, 9 and 10
        // and MapComplete(true).
        if (MapButton && InputX.GetJoystikeControl(false, true) != null && EndMap == false)
        {
            switch (IDCount)
            {
                case 7:
                    JoystickButtonRT = InputX.GetJoystikeControl(false, true);
                    break;
                case 9:
                    JoystickDPadX = InputX.GetJoystikeControl(false, true);
                    break;
                case 10:
                    JoystickDPadY = InputX.GetJoystikeControl(false, true);
                    break;

            }
            // A result arriving while a button row is selected is ignored, and mapping stays
            // active.
            if (IDCount == 7 || IDCount == 9 || IDCount == 10)
                StartCoroutine(MapComplete(true));

        }

    }

    public virtual void Main()
    {
    }
}
