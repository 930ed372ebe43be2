/*
 * Tracks one mouse press. setStatus marks a button as pressed and zeroes the timer, upTime
 * advances the timer while the button is pressed, and init resets to not pressed with a timer of
 * -1.
 */
using UnityEngine;

public class obj_MouseStatus {

	//	鼠标状态专用类
	public class MouseStatus
	{
		//	专用驱动变量
		private bool _isPress;
		public bool isPress
		{
			get{ return _isPress; }
			set{ _isPress = value; }
		}
		
		//	专用驱动变量[按下的是那个按键]
		private obj_Enum.MouseButton _button;
		public obj_Enum.MouseButton button
		{
			get{ return _button; }
			set{ _button = value; }
		}

		//	专用驱动变量[鼠标按下的时长]
		private float _timeLenght;
		public float timeLenght
		{
			get{ return _timeLenght; }
			set{ _timeLenght = value; }
		}

		//	构造
		public MouseStatus()
		{ this.init(); }

		//	初始化
		public void init()
		{
			this.isPress = false;
			this.button = obj_Enum.MouseButton.MouseButton_Left;
			this.timeLenght = -1;
		}

		//	在具体事件中设置
		public void setStatus( obj_Enum.MouseButton _button )
		{
			this.isPress = true;
			this.button = _button;
			this.timeLenght = 0;
		}
		
		//	在心跳中添加
		public void upTime()
		{
			// The timer counts calls, not seconds, at 0.1 per call, so 30 calls give 3.0. Only
			// init clears isPress.
			if( this.isPress == true )
				this.timeLenght += 0.1f;
		}
	}
}
