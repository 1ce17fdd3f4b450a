/*
 * Shows one of several tutorial panels over the game, fills its text from GameSystem lists, and
 * closes it on a back input. Enabling the object finds its references, plays a sound and re-arms
 * input. SetTutorial then activates a panel by 1-based ID and remembers which one it was for
 * HideTutorial. Update watches for the Back key or joystick B and starts Close, which hides the
 * panel, returns control to the player, restores the HUD and disables this object.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Tutorial : MonoBehaviour
{
    private GlobalVar Global;

    private GameSystem GameSystem;

    private PlayerControl PlayerControl;

    /// <summary>
    /// Panels are indexed by tutorial ID minus 1, and each child holds the text for one entry of
    /// the matching GameSystem list.
    /// </summary>
    public GameObject[] Tutorials;

    public GameObject MenuSoundEffect;

    /// <summary>
    /// Zero-based index of the last panel shown, set by SetTutorial.
    /// </summary>
    private int TutorialID;

    private bool CanPress;

    /// <summary>
    /// References are looked up on every enable, and CanPress is reset here because Close leaves it
    /// false.
    /// </summary>
    public virtual void OnEnable()
    {
        Global =
            (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
        // GameSystem is found as a child of the main camera rather than by a scene-wide name
        // search.
        GameSystem = Camera.main.transform.Find("GameSystem")
            .GetComponent<GameSystem>();
        PlayerControl = GameObject.Find("Player").GetComponent<PlayerControl>();
        MenuSoundEffect.SendMessage("PlayAudio", 5);
        CanPress = true;
    }

    /// <summary>
    /// ID is 1-based: ID 3 activates Tutorials[2] and fills it from GameSystem.Tutorial3Text. List
    /// entry i always goes to child i, so a panel needs at least as many children as its list has
    /// entries. Children lacking the target component are skipped but still use up their entry. IDs
    /// other than 1 to 10 only activate the panel, and ID - 1 must still be a valid index.
    /// </summary>
    public virtual void SetTutorial(int ID)
    {
        Tutorials[ID - 1].SetActive(true);
        TutorialID = ID - 1;

        int Which = ID;
        var i = 0;
        if (Which == 1)
        {
            i = 0;
            // Panels 1 and 6 take text only through a TextMesh on each child.
            while (i < GameSystem.Tutorial1Text.Count)
            {
                if (Tutorials[ID - 1].transform
                    .GetChild(i)
                    .GetComponent<TextMesh>() !=
                    null)
                    Tutorials[ID - 1].transform.GetChild(i).GetComponent<TextMesh>().text =
                        GameSystem.Tutorial1Text[i];

                i++;
            }
        }
        else if (Which == 2)
        {
            i = 0;
            while (i < GameSystem.Tutorial2Text.Count)
            {
                if (Tutorials[ID - 1].transform
                    .GetChild(i)
                    .GetComponent<TextMesh>() !=
                    null)
                    Tutorials[ID - 1].transform.GetChild(i).GetComponent<TextMesh>().text =
                        GameSystem.Tutorial2Text[i];

                i++;
            }
        }
        else if (Which == 3)
        {
            i = 0;
            while (i < GameSystem.Tutorial3Text.Count)
            {
                // The other panels also write to a UI Text on a grandchild named Text, as well as
                // to a TextMesh on the child itself if one exists. Both can be filled from the
                // same entry.
                if (Tutorials[ID - 1].transform.GetChild(i).Find("Text") != null)
                    Tutorials[ID - 1].transform.GetChild(i).Find("Text").GetComponent<Text>().text =
                        GameSystem.Tutorial3Text[i];

                if (Tutorials[ID - 1].transform
                    .GetChild(i)
                    .GetComponent<TextMesh>() !=
                    null)
                    Tutorials[ID - 1].transform.GetChild(i).GetComponent<TextMesh>().text =
                        GameSystem.Tutorial3Text[i];

                i++;
            }
        }
        else if (Which == 4)
        {
            i = 0;
            while (i < GameSystem.Tutorial4Text.Count)
            {
                if (Tutorials[ID - 1].transform.GetChild(i).Find("Text") != null)
                    Tutorials[ID - 1].transform.GetChild(i).Find("Text").GetComponent<Text>().text =
                        GameSystem.Tutorial4Text[i];

                if (Tutorials[ID - 1].transform
                    .GetChild(i)
                    .GetComponent<TextMesh>() !=
                    null)
                    Tutorials[ID - 1].transform.GetChild(i).GetComponent<TextMesh>().text =
                        GameSystem.Tutorial4Text[i];

                i++;
            }
        }
        else if (Which == 5)
        {
            i = 0;
            while (i < GameSystem.Tutorial5Text.Count)
            {
                if (Tutorials[ID - 1].transform.GetChild(i).Find("Text") != null)
                    Tutorials[ID - 1].transform.GetChild(i).Find("Text").GetComponent<Text>().text =
                        GameSystem.Tutorial5Text[i];

                if (Tutorials[ID - 1].transform
                    .GetChild(i)
                    .GetComponent<TextMesh>() !=
                    null)
                    Tutorials[ID - 1].transform.GetChild(i).GetComponent<TextMesh>().text =
                        GameSystem.Tutorial5Text[i];

                i++;
            }
        }
        else if (Which == 6)
        {
            i = 0;
            while (i < GameSystem.Tutorial6Text.Count)
            {
                if (Tutorials[ID - 1].transform
                    .GetChild(i)
                    .GetComponent<TextMesh>() !=
                    null)
                    Tutorials[ID - 1].transform.GetChild(i).GetComponent<TextMesh>().text =
                        GameSystem.Tutorial6Text[i];

                i++;
            }
        }
        else if (Which == 7)
        {
            i = 0;
            while (i < GameSystem.Tutorial7Text.Count)
            {
                if (Tutorials[ID - 1].transform.GetChild(i).Find("Text") != null)
                    Tutorials[ID - 1].transform.GetChild(i).Find("Text").GetComponent<Text>().text =
                        GameSystem.Tutorial7Text[i];

                if (Tutorials[ID - 1].transform
                    .GetChild(i)
                    .GetComponent<TextMesh>() !=
                    null)
                    Tutorials[ID - 1].transform.GetChild(i).GetComponent<TextMesh>().text =
                        GameSystem.Tutorial7Text[i];

                i++;
            }
        }
        else if (Which == 8)
        {
            i = 0;
            while (i < GameSystem.Tutorial8Text.Count)
            {
                if (Tutorials[ID - 1].transform.GetChild(i).Find("Text") != null)
                    Tutorials[ID - 1].transform.GetChild(i).Find("Text").GetComponent<Text>().text =
                        GameSystem.Tutorial8Text[i];

                if (Tutorials[ID - 1].transform
                    .GetChild(i)
                    .GetComponent<TextMesh>() !=
                    null)
                    Tutorials[ID - 1].transform.GetChild(i).GetComponent<TextMesh>().text =
                        GameSystem.Tutorial8Text[i];

                i++;
            }
        }
        else if (Which == 9)
        {
            i = 0;
            while (i < GameSystem.Tutorial9Text.Count)
            {
                if (Tutorials[ID - 1].transform.GetChild(i).Find("Text") != null)
                    Tutorials[ID - 1].transform.GetChild(i).Find("Text").GetComponent<Text>().text =
                        GameSystem.Tutorial9Text[i];

                if (Tutorials[ID - 1].transform
                    .GetChild(i)
                    .GetComponent<TextMesh>() !=
                    null)
                    Tutorials[ID - 1].transform.GetChild(i).GetComponent<TextMesh>().text =
                        GameSystem.Tutorial9Text[i];

                i++;
            }
        }
        else if (Which == 10)
        {
            i = 0;
            while (i < GameSystem.Tutorial10Text.Count)
            {
                if (Tutorials[ID - 1].transform.GetChild(i).Find("Text") != null)
                    Tutorials[ID - 1].transform.GetChild(i).Find("Text").GetComponent<Text>().text =
                        GameSystem.Tutorial10Text[i];

                if (Tutorials[ID - 1].transform
                    .GetChild(i)
                    .GetComponent<TextMesh>() !=
                    null)
                    Tutorials[ID - 1].transform.GetChild(i).GetComponent<TextMesh>().text =
                        GameSystem.Tutorial10Text[i];

                i++;
            }
        }
    }

    /// <summary>
    /// Hides the panel last chosen by SetTutorial; before any call, TutorialID is 0.
    /// </summary>
    public virtual void HideTutorial()
    {
        Tutorials[TutorialID].SetActive(false);
    }

    public virtual IEnumerator Close()
    {
        // CanPress is cleared first so that presses during the 0.1 s wait cannot start a second
        // Close.
        CanPress = false;
        yield return new WaitForSeconds(0.1f);
        HideTutorial();

        // Clears the dialog flag and the player's Stop flag and re-enables the player's collision
        // box, handing control back to the player.
        Global.DialogActive = false;
        PlayerControl.Stop = false;
        PlayerControl.CollisionBox.SetActive(true);
        Camera.main.transform.Find("HUD").gameObject.SetActive(true);
        // Disabling this object stops Update polling until the next enable.
        gameObject.SetActive(false);
    }

    public virtual void Update()
    {
        // The keyboard Back key counts only with no joystick connected, while joystick B works
        // either way.
        if (CanPress)
            if (Input.GetKeyDown(Global.GameControl.Back) && !InputX.JoystickConnected ||
                Input.GetButtonDown(Global.GameControl.JoystickButtonB))
            {
                MenuSoundEffect.SendMessage("PlayAudio", 6);
                // Close runs as a coroutine so that its 0.1 s delay does not block this frame.
                StartCoroutine_Auto(Close());
            }
    }

    public virtual void Main()
    {
    }
}
