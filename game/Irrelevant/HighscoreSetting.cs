/*
 * Plain field holder: position, name and score as strings, plus an int _device.
 */
using UnityEngine;

namespace Irrelevant
{
	public class HighscoreSetting
	{
		public string _position;
		public string _name;
		public string _score;
		public int _device;

	}
}
