/*
 * Declares the callback signatures for touch or mouse gestures: begin, move, scale, update and
 * end.
 */
using UnityEngine;

/// <summary>
/// 触控/鼠标 回调类型
/// </summary>
public class Eve_Touch
{
	public delegate void Begin();
	public delegate void Move( Vector2 v );
	public delegate void Scale( float f );
	public delegate void Update();
	public delegate void End();
}
