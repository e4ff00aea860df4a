/*
 * Maps a key name to an animation clip name and resource path, parsed from the first three
 * comma-separated fields of a line.
 */
using System;

public class AnimResourcePath : IClassInit<AnimResourcePath>
{

	private string _keyName;
	private string _animClipName;
	private string _animPath;

	public string KeyName
	{
		get{
			return _keyName;
		}
		set{
			_keyName = value;
		}
	}
	public string AnimClipName
	{
		get{
			return _animClipName;
		}
		set{
			_animClipName = value;
		}
	}
	public string AnimPath
	{
		get{
			return _animPath;
		}
		set{
			_animPath = value;
		}
	}

	public AnimResourcePath Init(string _param)
	{
		// There are no empty checks: fields are stored as given, and a line with fewer than three
		// fields throws.
		var arry = _param.Split(',');
		_keyName = arry [0];
		_animClipName = arry[1];
		_animPath = arry[2];
		return this;
	}
	public override string ToString ()
	{
		return KeyName + "\t" + AnimClipName + "\t" + AnimPath;
	}

}
