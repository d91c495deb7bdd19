using UnityEngine;

namespace Lornedor.Timers{
	/// <summary>
	/// A timer only advances when Update is called. Reading delta or done also advances it.
	/// </summary>
	public class Timer
	{

		public TimeLayer timeLayer;
		
		private float _duration;
		private float _time;
		private float _sample;
		private float _delta;
		private bool _enabled;

		public Timer()
		{
			timeLayer = TimeLayer.Default;
		}
		
		public Timer(TimeLayer layer)
		{
			timeLayer = layer;
		}
		
		public Timer(float seconds)
		{
			timeLayer = TimeLayer.Default;
			_duration = seconds;
		}
		
		public Timer(float seconds, TimeLayer layer)
		{
			timeLayer = layer;
			_duration = seconds;
		}
		
		public float duration{get{return _duration;}}
		public float time{get{return _time;}}

		public float Update()
		{
			if(_enabled)
			{
				// A zero duration finishes at once, so delta is 1.
				if(_duration == 0f)
					_delta = 1f;
				
				float now = timeLayer.time;
				_time += now - _sample;
				_sample = now;

				// A negative duration never finishes: delta stays 0, and time gives the elapsed
				// seconds.
				if(_duration < 0)
					_delta = 0f;

				if(_duration > 0f)
					_delta = Mathf.Clamp01(_time / _duration);
			}
			
			return _delta;
		}
		
		public void Begin(float seconds)
		{
			_duration = seconds;
			Begin();
		}
		
		public void Begin()
		{
			_sample = timeLayer.time;
			_enabled = true;
			_time = 0f;
		}
		
		/// <summary>
		/// Reset also disables the timer, so a daemon agent holding it is dropped on its next
		/// update.
		/// </summary>
		public void Reset()
		{
			_enabled = false;
			_delta = 0f;
			_time = 0f;
		}
		
		public float delta{get{return Update();}}
		public bool done{get{return Update() >= 1f;}}
		
		public bool enabled
		{
			get{return _enabled;}
			set
			{
				if(_enabled == value)
					return;
				
				if(!_enabled)
				{
					//If we are enabling, we need to reset the sample time 
					_sample = timeLayer.time;
				}
				else
				{
					//if we are disabling, we need to update the time
					Update();
				}
				
				_enabled = value;
			}
		}
	}
}
