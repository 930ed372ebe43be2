/*
 * Orbits and zooms a Transform around a fixed world point, TargetRotationTo. Rotation and Scaling
 * move the transform from a drag direction or a zoom value, then store the resulting distance in
 * TransformDistance. UpData, run each frame, turns the transform to face the point and eases it
 * back toward that stored distance when it drifts more than 0.2 units. All three methods return at
 * once until TargetRotation is assigned.
 */
using UnityEngine;

// 自由旋转的相机
public class obj_Camere
{
	//	目标位置(最终转向的业务)
	private Vector3 _targetRotationTo;
	public Vector3 TargetRotationTo
	{
		get { return _targetRotationTo; }
		set { _targetRotationTo = value; }
	}

	//	转动目标(最终被转动的业务)
	private Transform _targetRotation;
	public Transform TargetRotation
	{
		get { return _targetRotation; }
		set { _targetRotation = value; }
	}

	//	转动速率
	private float _rotationSpeed;
	public float RotationSpeed
	{
		get { return _rotationSpeed; }
		set { _rotationSpeed = value; }
	}

	//	缩放速率
	private float _scalingSpeed;
	public float ScalingSpeed
	{
		get { return _scalingSpeed; }
		set { _scalingSpeed = value; }
	}
	
	//	缩放距离(最远)
	private float _distanceMax;
	public float DistanceMax
	{
		get { return _distanceMax; }
		set { _distanceMax = value; }
	}

	//	缩放距离(最近)
	private float _distanceMin;
	public float DistanceMin
	{
		get { return _distanceMin; }
		set { _distanceMin = value; }
	}

	//	转动属性
	private float _transformDistance;
	public float TransformDistance
	{
		get { return _transformDistance; }
		set { _transformDistance = value; }
	}
	
	//	构造函数
	public obj_Camere()
	{
		RotationSpeed = 120;	//	转动速度
		ScalingSpeed = 5;		//	缩放速度
		DistanceMax = 7;		//	镜头拉开最远距离
		DistanceMin = 1.5f;		//	镜头靠近最近距离
		TransformDistance = 0;	//	镜头拍摄长度                                                       
	}

	//	转动
	public void Rotation( Vector2 direction )
	{
		// Equal magnitudes, including a zero vector, have no dominant axis, so nothing moves and
		// TransformDistance keeps its old value.
		if( Mathf.Abs( direction.y ) == Mathf.Abs( direction.x ) ) return;
		if( TargetRotation == null ) return;

		if( Mathf.Abs( direction.y ) > Mathf.Abs( direction.x ) )
		{
			Vector3 tempOK = TargetRotation.position;
			// (Screen.height / 2) / 100 is integer division, so a height of 1080 gives 540 / 100 =
			// 5. An upward drag while z is above that threshold translates along the transform's
			// own back axis at 10 units per second instead of orbiting.
			if( direction.y > 0 &&
			    TargetRotation.position.z > ( Screen.height /2 )/100 )
			{
				TargetRotation.Translate( Vector3.back * 10 * Time.deltaTime );
			}
			else
			{
				// Every other vertical drag, up or down, orbits about the diagonal axis (-1,0,-1)
				// at RotationSpeed degrees per second, so both directions turn the same way.
				TargetRotation.RotateAround( 
				                            TargetRotationTo, 
				                            new Vector3( -1,0,-1 ), 
				                            RotationSpeed * Time.deltaTime );
			}
		}
		else
		{
			// A horizontal drag orbits about the world vertical axis, with the sign of x choosing
			// the direction.
			if( direction.x < 0 )
			{
				TargetRotation.RotateAround( 
				                            TargetRotationTo, 
				                            new Vector3( 0,-1,0 ), 
				                            RotationSpeed * Time.deltaTime );
			}
			else
			{
				TargetRotation.RotateAround( 
				                            TargetRotationTo, 
				                            new Vector3( 0,1,0 ), 
				                            RotationSpeed * Time.deltaTime );
			}
		}
		// Recording the new distance keeps UpData from pulling the transform back after the orbit.
		TransformDistance = Vector3.Distance( TargetRotation.position, TargetRotationTo );
	}
	
	// 保持旋转方向数据
	public void UpData()
	{
		if( TargetRotation == null ) return;
		// The constructor leaves this at 0, so the first update adopts the current distance as the
		// one to hold.
		if( TransformDistance <= 0 )
			TransformDistance = Vector3.Distance( TargetRotation.position, TargetRotationTo );

		Quaternion targetRotation = Quaternion.LookRotation( TargetRotationTo - TargetRotation.position );
		// The Lerp factor clamps at 1. With RotationSpeed 120 and a frame of about 0.016 s it is
		// about 1.9, so the rotation jumps straight to the target.
		TargetRotation.rotation = Quaternion.Lerp( TargetRotation.rotation, targetRotation, Time.deltaTime * RotationSpeed );
		
		float box = Vector3.Distance( TargetRotation.position, TargetRotationTo );
		// There is a dead band of 0.2 on each side. If the held distance is 4, anything from 3.8
		// to 4.2 is left alone, and 4.5 is eased toward the pivot by deltaTime * 0.5 of the gap.
		if( box > TransformDistance )
		{
			if( box > TransformDistance+0.2 )
			{
				TargetRotation.position = Vector3.Lerp( 
				                                       TargetRotation.position, 
				                                       TargetRotationTo,
				                                       Time.deltaTime * 0.5f );
			}
		}
		else if( box < TransformDistance )
		{
			if( box < TransformDistance-0.2 )
			{
				// This point lies beyond the transform on the pivot-to-transform line. With the
				// pivot at the origin and the position at (0,0,3), it gives (0,0,6.6), so easing
				// toward it pushes the transform outward.
				Vector3 mktf = ( TargetRotation.position - TargetRotationTo ) * 1.2f + TargetRotation.position;
				TargetRotation.position = Vector3.Lerp( 
				                                       TargetRotation.position, 
				                                       mktf,
				                                       Time.deltaTime * 0.5f );
			}
		}
		
		TargetRotation.LookAt( TargetRotationTo );
	}

	//	缩放
	public void Scaling( float distance )
	{
		if( TargetRotation == null ) return;
		
		float transformDistance = Vector3.Distance( TargetRotation.position, TargetRotationTo );
		
		// A positive value zooms in at ScalingSpeed units per second. Zero or a negative value
		// zooms out. Each limit is tested before the step, so one step can pass DistanceMin or
		// DistanceMax.
		if( distance > 0 )
		{
			if( transformDistance > DistanceMin )
				TargetRotation.position = Vector3.MoveTowards( 
				                                              TargetRotation.position,
				                                              TargetRotationTo, 
				                                              Time.deltaTime * ScalingSpeed  );
		}
		else
		{
			if( transformDistance < DistanceMax )
			{
				Vector3 mktf = ( TargetRotation.position - TargetRotationTo ) * 1.2f + TargetRotation.position;
				TargetRotation.position = Vector3.MoveTowards( 
				                                              TargetRotation.position,
				                                              mktf, 
				                                              Time.deltaTime * ScalingSpeed  );
			}
		}
		
		// Storing the result makes UpData hold the new zoom distance.
		TransformDistance = Vector3.Distance( TargetRotation.position, TargetRotationTo );
	}
	
}
