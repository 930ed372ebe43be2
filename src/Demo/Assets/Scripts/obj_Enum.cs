/*
 * Holds the mouse button, camera action and shot target enums. Mouse button values 0 to 2 follow
 * Unity's button indices.
 */
using UnityEngine;

public class obj_Enum
{
	public enum MouseButton
	{
		MouseButton_Left = 0,
		MouseButton_Right = 1,
		MouseButton_Midle = 2
	}
	public enum CamereAction
	{
		rotationRight = 0,
		rotationLift,
		rotationUp,
		rotationDow,
		scaleMax,
		scaleMin,
		_
	}
	public enum FootBallShot
	{
		all = 0,
		head,
		spine,
		foot,
		ball
	}
}
