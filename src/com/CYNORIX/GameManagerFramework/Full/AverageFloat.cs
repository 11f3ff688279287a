using System.Collections.Generic;
using UnityEngine;

namespace com.CYNORIX.GameManagerFramework.Full{
	/// <summary>
	/// Average float.
	/// </summary>
	public class AverageFloat
	{
		/// <summary>
		/// Moving average over the last _regCount values. Reset must run first, because with a
		/// count of 0 the write to _values[0] throws.
		/// </summary>
		protected int _regCount;
		protected List<float> _values = new List<float>();
		
		/// <summary>
		/// Sets the new value in the last position and updates all the previous values.
		/// </summary>
		/// <param name='v'>
		/// V.
		/// </param>
		public void SetNewValue(float v)
		{			
			// remove last value and move everyone down
			for (int i=_regCount-2;i>=0;i--)
			{
				// Walks from the end so that each value is copied before it is overwritten. The
				// oldest value drops off.
				_values[i+1] = _values[i];
			}
			// set new value
			_values[0] = v;			
		}
		
		/// <summary>
		/// Gets the value.
		/// it uses the new setted value + all the previous ones.
		/// </summary>
		/// <returns>
		/// The value.
		/// </returns>
		public float GetValue()
		{
			// Slots that were never set still hold 0. For example, after Reset(4) and one value of
			// 8, the average is 2.
			float res = 0.0f;
			
			for (int i=0;i<_regCount;i++)
			{
				res+= _values[i];
			}
			
			// With _regCount of 0 this is 0/0, which gives NaN.
			res/= _regCount;
			
			return res;
		}
		
		/// <summary>
		/// Reset only creates the list and puts everyone to 0.
		/// This is useful for infinite runners. because if you want to target seconds instead of frames,
		/// you might want to same for i.e. 30 frames. (1 second at 30FPS)
		/// </summary>
		/// <param name='regCount'>
		/// The number of elements for the list.
		/// </param>
		public void Reset(int regCount)
		{
			_values.Clear();
			_values = new List<float>(regCount);
			
			for (int i=0;i<regCount;i++)
			{
				_values.Add(0.0f);
			}
			
			// The count is kept separately from the list and must match its length.
			_regCount = regCount;	
		}
	}
}
