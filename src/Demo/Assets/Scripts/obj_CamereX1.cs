/*
 * Orbits this object around a target point. LateUpdate turns one-finger drags or left-mouse drags
 * into yaw x and pitch y, and pinches or the scroll wheel into Distance. It then places the object
 * Distance units from the point along that rotation. ReadyStatus gates both Update and LateUpdate,
 * while my_lookStatus blocks gesture input but still lets the position be rebuilt. fun_rotation
 * and fun_scale apply smaller fixed steps from outside, using the same x, y and Distance state.
 */
using UnityEngine;
using System;

public class obj_CamereX1 : MonoBehaviour
{
	/// <summary>
	/// Orbit centre, overwritten each Update from TargetRotationToGame's position when that object
	/// is set.
	/// </summary>
	public Vector3 TargetRotationTo;
	public GameObject TargetRotationToGame;

	public float XRotationSpeed = 200f;
	public float YRotationSpeed = 200f;
	public float ScalingSpeed = 200f;
	public float DistanceMax = 10000f;
	public float DistanceMin = 100f;
	public float Distance = 100f;
	public float YLimitMax = 90f;
	public float YLimitMin = 0f;

	public bool ReadyStatus = false;
	public bool my_lookStatus = false;

	Touch oneTouch;					//zero
	Touch twoTouch;					//one
	DateTime timeStatus;

	/// <summary>
	/// False until the first ready LateUpdate seeds x and y from the current Euler angles, so
	/// orbiting starts from the existing view instead of snapping to zero.
	/// </summary>
	private bool __Status = false;
	private float x = 0.0f;
	private float y = 0.0f;

	private float damping = 5.0f;

	private float lastScaleDistance = 0;
	private float scaleDistance = 0;

	//转动转连续性限制
	public DateTime timeEnd = DateTime.Now;

	// Use this for initialization
	void Start () 
	{ }
	void Update()
	{
		if( ReadyStatus == false ) return;
		// Update runs before LateUpdate, so the LookAt here is replaced in the same frame by the
		// rotation LateUpdate assigns; the target position copied here is what the orbit uses.
		if( TargetRotationToGame != null )
			TargetRotationTo = TargetRotationToGame.transform.position;

		transform.LookAt( TargetRotationTo );
	}
	// Update is called once per frame
	void LateUpdate () 
	{
		if( ReadyStatus == false ) return;

		if( __Status == false )
		{
			Vector3 angles = transform.eulerAngles;
			x = angles.y;
			y = angles.x;

			__Status = ( transform != null );
		} 
		
		//	判断是否为移动端,进行手势判断
		if( Application.platform == RuntimePlatform.Android || 
		    Application.platform == RuntimePlatform.IPhonePlayer )
		{
			if( Input.touchCount == 1 )
			{
				oneTouch = Input.touches[0];
				
				//	移动手机旋转相机
				if( oneTouch.phase == TouchPhase.Moved )
				{
					if( my_lookStatus == false )
					{
						//	横屏旋转
						if( Mathf.Abs( oneTouch.deltaPosition.x ) > Mathf.Abs( oneTouch.deltaPosition.y ) )
						{
							// Only the sign of the drag is used: with XRotationSpeed 200, each
							// Moved frame turns 0.5 * 200 * 0.02 = 2 degrees whatever the finger
							// speed.
							if( oneTouch.deltaPosition.x > 0 )
								x += 0.5f * XRotationSpeed * 0.02f;
							else
								x += -0.5f * XRotationSpeed * 0.02f;
						}
						else
						{
							if( oneTouch.deltaPosition.y > 0 )
								y -= 0.5f * YRotationSpeed * 0.02f;
							else
								y -= -0.5f * YRotationSpeed * 0.02f;
						}
						y = ClampAngle( y, YLimitMin, YLimitMax );
						
						//	转动连续性
						timeEnd = DateTime.Now;
					}
				}
				timeStatus = DateTime.Now;
			}
			
			//	双指滑动瞬间
			if( Input.touchCount > 1 )
			{
				// Spreading the fingers shrinks Distance by 0.2 * ScalingSpeed per frame in which
				// both fingers move, which is 40 units at the default 200; an unchanged or
				// narrowing spread grows it by the same step.
				if( my_lookStatus == false )
				{
					oneTouch = Input.touches[0];
					twoTouch = Input.touches[1];
					
					//	新的双指手势从按下时的距离算起
					if( oneTouch.phase == TouchPhase.Began || twoTouch.phase == TouchPhase.Began )
						lastScaleDistance = Vector2.Distance( oneTouch.position , twoTouch.position );
					//	表示指定id此时被移动
					if( oneTouch.phase == TouchPhase.Moved && twoTouch.phase == TouchPhase.Moved )
					{
						//	语义问题,获取两指距离
						scaleDistance = Vector2.Distance( oneTouch.position , twoTouch.position );
						
						//	根据历史距离计算之间距离,前后对比较大执行旋转
						if( scaleDistance - lastScaleDistance > 0 )
							Distance -= 0.2f * ScalingSpeed;
						else 
							Distance -= -0.2f * ScalingSpeed;
						
						// Storing this spread makes the next moved frame compare against it rather
						// than the spread at touch-down.
						lastScaleDistance = scaleDistance;

						//	转动连续性
						timeEnd = DateTime.Now;
					}
				}
			}
			
			//	参数区间限制
			Distance = Mathf.Clamp( Distance, DistanceMin, DistanceMax );

			//	相机追踪,必须使用四元数,不然会导致旋转卡死
			Quaternion rotation= Quaternion.Euler( y, x, 0 );
			// rotation * (0, 0, -Distance) puts the object Distance units behind the target along
			// the rotated forward axis, facing it; with x = y = 0, Distance 100 and the target at
			// the origin, the position is (0, 0, -100).
			Vector3 negDistance = new Vector3( 0, 0, -Distance );
			Vector3 position = rotation * negDistance + TargetRotationTo;
			transform.rotation = rotation;
			transform.position = position;
		}
		else
		{
			//	鼠标等待左键按下
			if( Input.GetMouseButton( 0 ) == true )
			{
				if( my_lookStatus == false )
				{
					// Unlike touch, the mouse axes keep their magnitude: an axis value of 1 turns
					// 200 * 0.02 = 4 degrees, and subtracting for y means moving the mouse up
					// lowers the pitch.
					x += Input.GetAxis("Mouse X") * XRotationSpeed * 0.02f;
					y -= Input.GetAxis("Mouse Y") * YRotationSpeed * 0.02f;
					y = ClampAngle( y, YLimitMin, YLimitMax );

					//	转动连续性
					timeEnd = DateTime.Now.AddSeconds( -0.1 );
				}
			}
			
			//	滚轮缩放
			Distance -= Input.GetAxis("Mouse ScrollWheel") * ScalingSpeed;
			// Scrolling forward gives a positive axis value and so shrinks Distance, zooming in.
			Distance = Mathf.Clamp( Distance, DistanceMin, DistanceMax );
			
			//	必须使用四元数,不然会导致旋转卡死
			Quaternion rotation= Quaternion.Euler( y, x, 0 );
			Vector3 negDistance = new Vector3( 0, 0, -Distance );
			Vector3 position = rotation * negDistance + TargetRotationTo;
			transform.rotation = rotation;
			transform.position = position;
		}
	}

	//	外部强制旋转
	public void fun_rotation( bool _x , bool _max )
	{
		//	修正最大最小阀KEY
		if( _x == true ) 
		{
			// External steps are a fifth of a touch step: 0.5 * 200 / 5 * 0.02 = 0.4 degrees at
			// the default speed.
			if( _max == true )
				x += 0.5f * XRotationSpeed / 5f * 0.02f;
			else
				x += -0.5f * XRotationSpeed / 5f * 0.02f;
		}
		else 
		{
			if( _max == true )
				y -= 0.5f * YRotationSpeed / 5f * 0.02f;
			else
				y -= -0.5f * YRotationSpeed / 5f * 0.02f;
		}

		//	区间限制
		y = ClampAngle( y, YLimitMin, YLimitMax );
		// Distance is clamped here too, so limits changed since the last frame take effect
		// immediately.
		Distance = Mathf.Clamp( Distance, DistanceMin, DistanceMax );
		
		//	相机追踪
		Quaternion rotation= Quaternion.Euler( y, x, 0 );
		Vector3 negDistance = new Vector3( 0, 0, -Distance );
		Vector3 position = rotation * negDistance + TargetRotationTo;
		transform.rotation = rotation;
		transform.position = position;
	}
	//	外部强制缩放
	public void fun_scale( bool _max )
	{
		//	修正最大最小阀KEY
		if( _max == true )
			Distance -= 0.2f * ScalingSpeed / 5f;
		else
			Distance -= -0.2f * ScalingSpeed / 5f;
		
		//	参数区间限制
		Distance = Mathf.Clamp( Distance, DistanceMin, DistanceMax );
		
		//	相机追踪
		Quaternion rotation= Quaternion.Euler( y, x, 0 );
		Vector3 negDistance = new Vector3( 0, 0, -Distance );
		Vector3 position = rotation * negDistance + TargetRotationTo;
		transform.rotation = rotation;
		transform.position = position;
	}

	//	设置极限角度
	private static float ClampAngle( float angle , float min , float max )
	{
		// Wraps at most one turn, then clamps: 370 becomes 10 and stays inside 0..90, while -370
		// becomes -10 and is clamped up to 0.
		if( angle < -360f )
			angle += 360f;
		if( angle > 360f )
			angle -= 360f;
		
		return Mathf.Clamp( angle, min, max );
	}
}
