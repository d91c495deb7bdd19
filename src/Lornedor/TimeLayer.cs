/*
 * Provides 32 independent clocks, indexed like Unity layers. Layer 0 mirrors Unity's Time.time and
 * Time.timeScale. Every other layer, on each read of its time, adds the wall-clock time since the
 * last read, scaled by its own factor, so it keeps running while Unity's time scale is zero.
 */
using UnityEngine;
using System;

namespace Lornedor{
	public sealed class TimeLayer
	{
		private static TimeLayer[] Layers = new TimeLayer[0];

		private int _index;
		private float _time;
		private DateTime _sample;
		private float _scale = 1f;

		private TimeLayer(int layerIndex)
		{
			_index = layerIndex;
			_sample = System.DateTime.Now;
		}

		static TimeLayer()
		{
			Layers = new TimeLayer[32];

			for(int i = 0; i < Layers.Length; i++)
			{
				Layers[i] = new TimeLayer(i);
			}
		}

		public int index{get{return _index;}}
		
		public float time
		{
			get
			{
				if(_index == 0)
					return Time.time;

				DateTime now = System.DateTime.Now;
				// Example: with a scale of 0.5, two reads 4 real seconds apart advance time by 2.
				_time += (float)(now - _sample).TotalSeconds * _scale;
				_sample = now;

				return _time;
			}
		}

		public float timeScale
		{
			get
			{
				if(_index == 0)
					return Time.timeScale;

				return _scale;
			}
			set
			{
				if(_index == 0)
					Time.timeScale = value;

				//Do this to acumulate time at the current scale
				float thisTime = time;
				_scale = value;
			}
		}

		public static string LayerToName(TimeLayer layer)
		{
			return LayerMask.LayerToName(layer.index);
		}

		public static TimeLayer NameToLayer(string layerName)
		{
			return Layers[LayerMask.NameToLayer(layerName)];
		}
		
		public static TimeLayer Default {get{return Layers[0];}}
		
		public static TimeLayer Free {get{return Layers[31];}}

		public static TimeLayer Layer(int layerIndex)
		{
			return Layers[layerIndex];
		}

	}
}
