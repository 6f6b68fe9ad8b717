// Stand-in for the MOGA controller plug-in's manager MonoBehaviour (a device; not on these machines):
// the key codes and axis names of player one's controls.
using UnityEngine;

public class Moga_ControllerManager : MonoBehaviour
{
	public KeyCode p1ButtonA = KeyCode.JoystickButton0;
	public KeyCode p1ButtonB = KeyCode.JoystickButton1;
	public KeyCode p1ButtonX = KeyCode.JoystickButton2;
	public KeyCode p1ButtonY = KeyCode.JoystickButton3;
	public string p1AxisHorizontal = "Horizontal";
	public string p1AxisVertical = "Vertical";
}
