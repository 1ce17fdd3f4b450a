/*
 * Runs a vertical store list with a highlight bar, an IDCount/AllButtons counter and two arrow
 * markers, driven by keyboard or joystick. This class never adds to ActiveButtonArray; it only
 * sorts, moves and clears it. On enable, Inizialize waits for the end of the frame, then counts,
 * sorts and stacks the buttons. Each frame, Controls changes IDCount and starts coroutines that
 * move the highlight, scroll every button by one row, or wrap from either end. DistanceY first
 * serves as the running layout offset and then as the row spacing. OnDisable shifts the buttons
 * down and resets all of this state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class StoreScrollView : MonoBehaviour
{
    private GlobalVar Global;
    private Transform SelectLight;
    private GameSystem GameSystem;
    private GameObject Player;
    private Animator PlayerAnimator;
    private PlayerControl PlayerControl;
    public List<GameObject> ActiveButtonArray;
    public GameObject MenuSoundEffect;
    public GameObject StoreItemsDescription;
    public int AllButtons;
    public int VisibleButton;
    public int IDCount;
    private int MoveH;
    private int MoveV;
    private bool Pressed;
    private float Count;
    public float StartPosY;
    public float DistanceY;
    private TextMesh ButtonCount;
    private Transform UpArrow;
    private Transform DownArrow;

    public StoreScrollView()
    {
        ActiveButtonArray = new List<GameObject>();

        // When there are more buttons than this, the list can scroll, by at most AllButtons -
        // VisibleButton rows.
        VisibleButton = 7;
        // IDCount is the 1-based selected position and is shown on the left side of the counter.
        IDCount = 1;
    }

    public virtual void Start()
    {
        Global =
            (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
        GameSystem = GameObject.Find("GameSystem").GetComponent<GameSystem>();
        SelectLight = transform.Find("SelectLight");
        Player = GameObject.Find("Player");
        PlayerAnimator = Player.GetComponent<Animator>();
        PlayerControl = Player.GetComponent<PlayerControl>();
        ButtonCount = transform.Find("ButtonCount").GetComponent<TextMesh>();
        UpArrow = transform.Find("ArrowUp");
        DownArrow = transform.Find("ArrowDown");
    }

    public virtual void OnEnable()
    {
        StartCoroutine_Auto(Inizialize());
    }

    public virtual void OnDisable()
    {
        // Moves every button down by the full overflow: with 10 buttons, 7 visible and a spacing
        // of 1.2, that is 1.2*3 = 3.6.
        if (AllButtons > VisibleButton)
        {
            var i = (new int());
            while (i < ActiveButtonArray.Count)
            {
                ActiveButtonArray[i].transform.localPosition =
                    new Vector3(ActiveButtonArray[i].transform.localPosition.x,
                        ActiveButtonArray[i].transform.localPosition.y -
                        DistanceY * (AllButtons - VisibleButton),
                        ActiveButtonArray[i].transform.localPosition.z);
                i++;
            }
        }

        // DistanceY must be zeroed because FillScrollView uses it as a running offset that has to
        // start at 0.
        DistanceY = 0;
        ActiveButtonArray.Clear();
        AllButtons = 0;
        IDCount = 1;
        SelectLight.localPosition =
            new Vector3(SelectLight.localPosition.x, StartPosY, SelectLight.localPosition.z);
        SelectLight.gameObject.SetActive(false);
    }

    public virtual IEnumerator Inizialize()
    {
        ScreenAdapter.LeftAnchor(transform, 3.5f);
        // The list is counted only after this wait, so entries added earlier in the same frame are
        // included.
        yield return new WaitForEndOfFrame();
        
        AllButtons = ActiveButtonArray.Count;
        if (AllButtons > 0)
        {
            SelectLight.gameObject.SetActive(true);
            FillScrollView();
        }
        else
            SelectLight.gameObject.SetActive(false);

        // With no buttons, the counter reads 0/0 rather than 1/0.
        if (AllButtons > 0)
            ButtonCount.text = RuntimeServices.op_Addition(
                RuntimeServices.op_Addition(IDCount.ToString(), "/"), AllButtons.ToString());
        else
            ButtonCount.text = RuntimeServices.op_Addition(
                RuntimeServices.op_Addition("0", "/"), AllButtons.ToString());
    }

    public virtual void FillScrollView()
    {
        // Sorting by ID sets the on-screen order, so list index i holds the button at position i +
        // 1.
        ActiveButtonArray.Sort(SortMethod);
        var i = (new int());
        while (i < ActiveButtonArray.Count)
        {
            // Stacks the rows downward from StartPosY: with StartPosY 2, the buttons land at 2,
            // 0.8, -0.4 and so on.
            ActiveButtonArray[i].transform.localPosition =
                new Vector3(ActiveButtonArray[i].transform.localPosition.x,
                    StartPosY - DistanceY, ActiveButtonArray[i].transform.localPosition.z);
            DistanceY += 1.2f;
            i++;
        }

        // From here on, DistanceY is the 1.2 row spacing used by every scroll step.
        DistanceY = 1.2f;
    }

    public virtual int SortMethod(GameObject A, GameObject B)
    {
        // Sorts in ascending ID order; every element must carry a StoreItemsButton.
        return A.GetComponent<StoreItemsButton>().ID.CompareTo(B.GetComponent<StoreItemsButton>()
            .ID);
    }

    /// <summary>
    /// Index 1 moves the selection one row down and -1 moves it one row up. Controls has already
    /// changed IDCount, so this only moves visuals and refreshes the counter. The highlight moves
    /// until it reaches a limit marker; after that, the buttons shift the opposite way instead.
    /// </summary>
    public virtual IEnumerator MoveAllButton(int Index)
    {
        yield return new WaitForEndOfFrame();
        if (Index == 1)
        {
            // DownLimit and UpLimit are child markers, looked up on every call.
            if (!(SelectLight.localPosition.y <=
                transform.Find("DownLimit").localPosition.y))
            {
                SelectLight.localPosition = new Vector3(SelectLight.localPosition.x,
                    SelectLight.localPosition.y - DistanceY, SelectLight.localPosition.z);
            }
            else
            {
                var i = (new int());
                while (i < ActiveButtonArray.Count)
                {
                    if (Index == 1)
                        ActiveButtonArray[i].transform.localPosition = new Vector3(
                            ActiveButtonArray[i].transform.localPosition.x,
                            ActiveButtonArray[i].transform.localPosition.y + DistanceY,
                            ActiveButtonArray[i].transform.localPosition.z);
                    i++;
                }
            }
        }

        if (Index == -1)
        {
            if (!(SelectLight.localPosition.y >=
                transform.Find("UpLimit").localPosition.y))
            {
                SelectLight.localPosition = new Vector3(SelectLight.localPosition.x,
                    SelectLight.localPosition.y + DistanceY, SelectLight.localPosition.z);
            }
            else
            {
                var i = (new int());
                while (i < ActiveButtonArray.Count)
                {
                    ActiveButtonArray[i].transform.localPosition = new Vector3(
                        ActiveButtonArray[i].transform.localPosition.x,
                        ActiveButtonArray[i].transform.localPosition.y - DistanceY,
                        ActiveButtonArray[i].transform.localPosition.z);
                    i++;
                }
            }
        }

        ButtonCount.text = RuntimeServices.op_Addition(
            RuntimeServices.op_Addition(IDCount.ToString(), "/"), AllButtons.ToString());
    }

    /// <summary>
    /// Wraps the selection: Index 1 jumps to the last button and -1 jumps to the first. With more
    /// than VisibleButton buttons, the list shifts by the whole overflow, so 10 buttons with 7
    /// visible move 3.6 units up or down.
    /// </summary>
    public virtual IEnumerator MoveEndTop(int Index)
    {
        yield return new WaitForEndOfFrame();
        if (Index == 1)
        {
            if (AllButtons > VisibleButton)
            {
                SelectLight.localPosition = new Vector3(SelectLight.localPosition.x,
                    transform.Find("DownLimit").localPosition.y, SelectLight.localPosition.z);
                var i = (new int());
                while (i < ActiveButtonArray.Count)
                {
                    ActiveButtonArray[i].transform.localPosition = new Vector3(
                        ActiveButtonArray[i].transform.localPosition.x,
                        ActiveButtonArray[i].transform.localPosition.y +
                        DistanceY * (AllButtons - VisibleButton),
                        ActiveButtonArray[i].transform.localPosition.z);
                    i++;
                }

                IDCount = AllButtons;
            }
            else if (ActiveButtonArray.Count > 0)
            {
                // With no overflow, the highlight snaps to the last button's own y instead of to
                // the DownLimit marker.
                SelectLight.localPosition = new Vector3(SelectLight.localPosition.x,
                    ActiveButtonArray[AllButtons - 1].transform.localPosition.y,
                    SelectLight.localPosition.z);
                IDCount = AllButtons;
            }
        }

        if (Index == -1)
        {
            SelectLight.localPosition = new Vector3(SelectLight.localPosition.x,
                transform.Find("UpLimit").localPosition.y, SelectLight.localPosition.z);
            IDCount = 1;
            if (AllButtons > VisibleButton)
            {
                var i = 0;
                while (i < ActiveButtonArray.Count)
                {
                    ActiveButtonArray[i].transform.localPosition = new Vector3(
                        ActiveButtonArray[i].transform.localPosition.x,
                        ActiveButtonArray[i].transform.localPosition.y -
                        DistanceY * (AllButtons - VisibleButton),
                        ActiveButtonArray[i].transform.localPosition.z);
                    i++;
                }
            }
        }

        ButtonCount.text = RuntimeServices.op_Addition(
            RuntimeServices.op_Addition(IDCount.ToString(), "/"), AllButtons.ToString());
    }

    public virtual void Controls()
    {
        // Keyboard keys count only when no joystick is connected, while the axis and D-pad are
        // checked either way. Because down is tested after up, holding both gives -1.
        if (Input.GetKey(Global.GameControl.Up) && !InputX.JoystickConnected ||
            (Input.GetAxis("Vertical") > 0.5f ||
             Input.GetAxis(Global.GameControl.JoystickDPadY) > 0.5f ||
             Input.GetButton(Global.GameControl.JoystickDPadUp)))
            MoveV = 1;

        if (Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected ||
            (Input.GetAxis("Vertical") < -0.5f ||
             Input.GetAxis(Global.GameControl.JoystickDPadY) < -0.5f ||
             Input.GetButton(Global.GameControl.JoystickDPadDown)))
            MoveV = -1;

        // This keyboard reset runs after the axis checks, so with no joystick MoveV stays nonzero
        // only while Up or Down is held.
        if (!Input.GetKey(Global.GameControl.Up) && !Input.GetKey(Global.GameControl.Down) &&
            !InputX.JoystickConnected)
            MoveV = 0;

        // With a joystick, MoveV returns to 0 only when the stick, the D-pad axis and both D-pad
        // buttons are all neutral.
        if (InputX.JoystickConnected && Input.GetAxisRaw("Vertical") == 0 &&
            Input.GetAxis(Global.GameControl.JoystickDPadY) == 0 &&
            !Input.GetButton(Global.GameControl.JoystickDPadUp) &&
            !Input.GetButton(Global.GameControl.JoystickDPadDown))
            MoveV = 0;

        // Negative MoveV means down: IDCount rises, the rows move with Index 1 and the lower arrow
        // pulses; at the last button, the selection wraps to the top.
        if (MoveV < 0)
        {
            // Pressed lets the first frame act at once, and holding repeats every 0.18 s as Count
            // fills and clears Pressed. Both directions share Count and Pressed.
            if (!Pressed && AllButtons > 0)
            {
                if (IDCount < AllButtons)
                {
                    IDCount++;
                    StartCoroutine_Auto(MoveAllButton(1));
                    StartCoroutine_Auto(ArrowsBehaviour(-1));
                }
                else
                    StartCoroutine_Auto(MoveEndTop(-1));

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

        // Up mirrors down: IDCount falls, and at the first button MoveEndTop(1) wraps the
        // selection to the last.
        if (MoveV > 0 && AllButtons > 0)
        {
            if (!Pressed)
            {
                if (IDCount > 1)
                {
                    IDCount--;
                    StartCoroutine_Auto(MoveAllButton(-1));
                    StartCoroutine_Auto(ArrowsBehaviour(1));
                }
                else
                    StartCoroutine_Auto(MoveEndTop(1));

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

        // Releasing the input clears the repeat timer, so the next press acts immediately.
        if (MoveV == 0)
        {
            Pressed = false;
            Count = 0;
        }
    }

    /// <summary>
    /// Pulses the up arrow (1) or the down arrow (-1) to 1.1 scale for 0.15 s. Assigning a Vector2
    /// sets the arrow's z scale to 0.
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

    public virtual void Update()
    {
        Controls();
    }

    public virtual void Main()
    {
    }
}
