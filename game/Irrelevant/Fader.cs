using System;
using UnityEngine;

namespace Irrelevant{

	/// <summary>
	/// Fader.
	/// </summary>
	public class Fader{

		/// <summary>
		/// Update
		/// </summary>
		public void Update(float deltaTime){
			if(_target != _value){
				// Moves linearly; the checks below stop at the target so an overshoot never lasts
				// past this call.
				_value += _deltaSpeed * deltaTime;
				//Cap things
				if(_deltaSpeed > 0.0f && _value >= _target){
					_deltaSpeed = 0.0f;
					_value = _target;
				}
				else if(_deltaSpeed < 0.0f && _value <= _target){
					_deltaSpeed = 0.0f;
					_value = _target;
				}
			}
		}

		public Fader(){
			_fromLastValue = 0.0f;

		}
	
		public void FadeTo(float target, float time){
			
			this._fromLastValue = this._value;
			this._target = target;
			// Time of zero gives an infinite or NaN speed. Example: 0 to 10 over 2 seconds gives 5
			// per second.
			this._deltaSpeed = (this._target - this._value)/time;
		}
		/// Set the value to be the target before even fading. 
		public void SetTo(float target){
			this._fromLastValue = target;
			this._value = target;
			this._target = target;
			
			//Not fading
			this._deltaSpeed = 0.0f;
		}
	
		public float GetValue(){
			return this._value;
		}

		public float GetValueSin(){
			
			//Not fading... don't change anything. 
			if(! IsFading() )
			{
				return this._value;
			}
			
			//value 0.0f to 1.0f
			float tmp = (this._value - this._fromLastValue) / (this._target - this._fromLastValue);
			//Apply cos
			tmp = (Mathf.Cos(tmp*Mathf.PI + Mathf.PI) + 1.0f)/2.0f;
			//Convert bac
			tmp = this._fromLastValue + tmp*(this._target - this._fromLastValue);
			
			return tmp;
		}

		public float GetTargetValue(){
			return this._target;
		}
		/// Check if Fade method is ongoing (if the value is not equal to the target value that we want)
		public bool IsFading(){
			// Fading ends only when Update sets the speed to zero at the target.
			return Mathf.Abs(this._deltaSpeed) > 0.0f;
		}

		private float _value;
		private float _deltaSpeed;
		private float _target;
		private float _fromLastValue;

		
	}
}
