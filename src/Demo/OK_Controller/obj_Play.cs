/*
 * Wraps the Animation component on a GameObject and controls the one clip named by FileName.
 * Constructors take or find the object and call Start; if the object or its Animation is missing,
 * IsStart stays false and every control method returns without effect. Time, Schedule and IsPlay
 * are cached and refreshed only by Monitor, which Play and Stop call and callers should call to
 * keep them current.
 */
using UnityEngine;

public class obj_Play
{
	public class FBX
	{
		//	控制协议
		private bool isPlay = false;			//	是否正在播放
		private bool isStart = false;			//	是否准备就绪(成功初始化)
		
		//	播放进度
		private float schedule = 0;
		private float time = 0;
		private float length = 0;
		
		//	播放速度
		private float speed = 1;
		
		//	动画游戏对象(检查是不是出现动画)
		private Animation animation = null;
		
		//	需要包含动画的游戏对象(从外部赋予)
		private GameObject playObj = null;
		
		//	指定动画名字
		private string fileName = "Take 001";
		
		//	构造函数构造时，必须传送游戏对象或者是游戏对象的名称
		public FBX( GameObject obj )
		{
			playObj = obj;
			Start ();
		}
		public FBX( string objName )
		{
			playObj = GameObject.Find( objName );
			Start ();
		}

		//	获取器
		public bool IsPlay
		{	get{ return isPlay; } }
		public bool IsStart
		{	get{ return isStart; } }
		public float Schedule
		{	get{ return schedule; } }
		public float Time
		{	get{ return time; } }
		public float Length
		{	get{ return length; } }
		public float Speed
		{	get{ return speed; } }
		public Animation myAnimation
		{	get{ return animation; } }
		public GameObject PlayObj
		{	get{ return playObj; } }
		public string FileName
		{
			get{ return fileName; }
			set{ fileName = value; }
		}

		//	基本2项动画控制
		public void Start ()
		{
			if( PlayObj == null ) return;
			animation = PlayObj.GetComponent<Animation>();
			
			if( myAnimation == null ) return;
			// Length is read only here, so changing FileName later needs another Start call to
			// update it.
			length = myAnimation[ FileName ].length;
			isStart = true;
		}
		public void Monitor ()
		{
			if( IsStart == false ) return;
			
			time = myAnimation[ FileName ].time;
			// Schedule is the fraction played: 1.5 seconds into a 3-second clip gives 0.5.
			schedule = Time / Length;
			isPlay = myAnimation.isPlaying;
		}

		//	设置速度,进度,时间
		public void setSpeed( float speed )
		{
			if( IsStart == false ) return;
			myAnimation[FileName].speed = speed;
			this.speed = speed;
		}
		public void setTime( float time )
		{
			if( IsStart == false ) return;
			// Times outside 0..Length are moved to the nearest end.
			if( time > Length )
				time = Length;
			else if( time < 0 ) time = 0;
			
			myAnimation[FileName].time = time;
		}
		public void setSchedule( float schedule )
		{
			// setSchedule(0.5) on a 4-second clip seeks to 2 seconds.
			setTime( Length * schedule );
		}

		//	控制动作开始和终止
		public void Play ()
		{
			if( IsStart == false ) return;
			myAnimation.Play();

			Monitor();
		}
		public void Stop ()
		{
			if( IsStart == false ) return;
			myAnimation.Stop();

			Monitor();
		}
	}
}
