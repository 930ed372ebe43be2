/*
 * Turns mouse or touch input into one shared set of begin, move, scale, update and end callbacks,
 * so other code can react to gestures without knowing the device. Platform holds the callbacks,
 * which Init must set. MouseController and TouchController each poll Input in their Update and
 * invoke whichever callbacks are non-null, with updateCallback last on every frame.
 */
using UnityEngine;

public class obj_Controller
{
	public class Platform : MonoBehaviour
	{
		protected Eve_Touch.Begin beginCallback = null;
		protected Eve_Touch.Move moveCallback = null;
		protected Eve_Touch.Scale scaleCallback = null;
		protected Eve_Touch.Update updateCallback = null;
		protected Eve_Touch.End endCallback = null;
		
		/// <summary>
		/// Any callback passed as null is simply skipped when its event occurs.
		/// </summary>
		public virtual void Init( 
		                         Eve_Touch.Begin beginCallback,
		                         Eve_Touch.Move moveCallback,
		                         Eve_Touch.Scale scaleCallback,
		                         Eve_Touch.Update updateCallback, 
		                         Eve_Touch.End endCallback
		                         )
		{
			this.beginCallback = beginCallback;
			this.moveCallback = moveCallback;
			this.scaleCallback = scaleCallback;
			this.updateCallback = updateCallback;
			this.endCallback = endCallback;
		}
	}

	//	鼠标控制器类
	public class MouseController : Platform
	{
		enum MouseTypeEnum
		{
			LEFT = 0
		}
		
		//	鼠标参数
		private float scrollDistance = 0;
		/// <summary>
		/// Set on left-button press and cleared on release, so moveCallback fires on every frame in
		/// between, even with zero axes while the mouse is still.
		/// </summary>
		private bool mousePressStatus = false;
		
		//	遍历事件节点检查及执行
		void Update()
		{
			if( Input.GetMouseButtonDown( (int)MouseTypeEnum.LEFT ) == true )
			{
				mousePressStatus = true;
				if( beginCallback != null )
					beginCallback();
			}
			if( Input.GetMouseButtonUp( (int)MouseTypeEnum.LEFT ) == true )
			{
				mousePressStatus = false;
				if( endCallback != null )
					endCallback();
			}
			
			//	WINDOW 仅执行左键
			if( mousePressStatus == true )
			{
				if( moveCallback != null )
					moveCallback( 
					             new Vector2( 
					             Input.GetAxis("Mouse X") ,
					             Input.GetAxis("Mouse Y") 
					             ));
			}
			
			// The scale callback fires only on frames with a non-zero scroll value.
			scrollDistance = Input.GetAxis("Mouse ScrollWheel");
			if( scrollDistance != 0 )
			{
				if( scaleCallback != null )
					scaleCallback( scrollDistance );
			}
			
			if( updateCallback != null )
				updateCallback();
		}
	}
	
	//	手指控制器类
	public class TouchController : Platform
	{
		Touch oneTouch;
		Touch twoTouch;
		
		private float lastScaleDistance = 0;
		private float scaleDistance = 0;

		//	修正转动速度(旋转,缩放比)
		private float rate = 50;
		
		//	遍历事件节点检查及执行
		void Update()
		{
			//	单指
			if( Input.touchCount == 1 )
			{
				// Move deltas are divided by rate: a 100-pixel horizontal drag gives (2, 0).
				oneTouch = Input.touches[0];
				
				//	按下
				if( oneTouch.phase == TouchPhase.Began )
				{
					if( beginCallback != null )
						beginCallback();
				}
				else if( oneTouch.phase == TouchPhase.Moved )
				{
					if( moveCallback != null )
						moveCallback( new Vector2( oneTouch.deltaPosition.x , oneTouch.deltaPosition.y ) / rate );
				}
				else if( oneTouch.phase == TouchPhase.Ended )
				{
					if( endCallback != null )
						endCallback();
				}
			}
			
			//	双指
			if( Input.touchCount > 1 )
			{
				// When either finger has just touched down, the baseline spread is reset so the
				// first scale value is not measured against an older gesture.
				oneTouch = Input.touches[0];
				twoTouch = Input.touches[1];
				
				//	新的双指手势从按下时的距离算起
				if( oneTouch.phase == TouchPhase.Began || twoTouch.phase == TouchPhase.Began )
					lastScaleDistance = Vector2.Distance( oneTouch.position , twoTouch.position );
				if( oneTouch.phase == TouchPhase.Moved && twoTouch.phase == TouchPhase.Moved )
				{
					scaleDistance = Vector2.Distance( oneTouch.position , twoTouch.position );
					// scaleCallback gets the change in spread divided by rate: fingers going from
					// 300 to 350 pixels apart give 1, and pinching in gives a negative value.
					if( scaleCallback != null )
						scaleCallback( ( scaleDistance - lastScaleDistance ) / rate );
					lastScaleDistance = scaleDistance;
				}
			}
			
			if( updateCallback != null )
				updateCallback();
		}
	}
}
