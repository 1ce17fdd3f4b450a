/*
 * Holds default input bindings as a serializable plain class: keyboard keys for play, a second key
 * set for menu navigation, and joystick buttons and axes named as strings.
 */
using UnityEngine;

[System.Serializable]
[SerializeField]
public class GameControl
{
    /// <summary>
    /// Gameplay bindings; several share keys with the menu set below, e.g. A attacks in play and
    /// confirms in menus.
    /// </summary>
    public KeyCode RightKey = KeyCode.RightArrow;
    public KeyCode LeftKey = KeyCode.LeftArrow;
    public KeyCode JumpKey = KeyCode.UpArrow;
    public KeyCode AttackKey = KeyCode.A;
    public KeyCode EvadeKey = KeyCode.S;
    public KeyCode DefendKey = KeyCode.D;
    public KeyCode SkillKey = KeyCode.C;
    public KeyCode InteractKey = KeyCode.DownArrow;
    public KeyCode MenuKey = KeyCode.Space;
    public KeyCode TelescopeKey = KeyCode.X;
    public KeyCode ChangeShortcut = KeyCode.F;
    public KeyCode Slot1 = KeyCode.Q;
    public KeyCode Slot2 = KeyCode.W;
    public KeyCode Slot3 = KeyCode.E;
    public KeyCode Slot4 = KeyCode.R;

    public KeyCode Right = KeyCode.RightArrow;
    public KeyCode Left = KeyCode.LeftArrow;
    public KeyCode Up = KeyCode.UpArrow;
    public KeyCode Down = KeyCode.DownArrow;
    public KeyCode Confirm = KeyCode.A;
    public KeyCode Other = KeyCode.S;
    public KeyCode Back = KeyCode.D;
    public KeyCode Help = KeyCode.X;

    /// <summary>
    /// Joystick bindings are stored as names rather than KeyCode values; the right trigger is named
    /// as an axis and its button entry is "None".
    /// </summary>
    public string JoystickButtonA = "Joystick Button 0";
    public string JoystickButtonX = "Joystick Button 2";
    public string JoystickButtonY = "Joystick Button 3";
    public string JoystickButtonB = "Joystick Button 1";
    public string JoystickButtonLB = "Joystick Button 4";
    public string JoystickButtonRB = "Joystick Button 5";
    public string JoystickButtonRT = "Joystick Axis 10";
    public string JoystickButtonRTButton = "None";
    public string JoystickButtonStart = "Joystick Button 7";
    public string JoystickButtonBack = "Joystick Button 6";
    

    /// <summary>
    /// The D-pad is named as two axes, X and Y, with its four direction entries set to "None".
    /// </summary>
    public string JoystickDPadX = "Joystick Axis 6";
    public string JoystickDPadY = "Joystick Axis 7";
    public string JoystickDPadRight = "None";
    public string JoystickDPadLeft = "None";
    public string JoystickDPadUp = "None";
    public string JoystickDPadDown = "None";
}
