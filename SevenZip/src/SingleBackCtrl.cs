/*
 * Parses allVal once into caret-separated integers and exposes the first four by position as
 * start, end, gem and gold values.
 */
using System;

public class SingleBackCtrl
{
	private int[] _args;

	public string allVal;

	private int[] args
	{
		get
		{
			if (_args == null)
			{
				// Parsed on the first read and cached, so later changes to allVal are ignored;
				// e.g. "1^10^50^200" gives 1, 10, 50 and 200.
				string[] parts = allVal.Split('^');
				_args = new int[parts.Length];
				for (int i = 0; i < parts.Length; i++)
				{
					_args[i] = int.Parse(parts[i]);
				}
			}
			return _args;
		}
	}

	public int valStart
	{
		get
		{
			return args[0];
		}
	}

	public int valEnd
	{
		get
		{
			return args[1];
		}
	}

	public int gemVal
	{
		get
		{
			return args[2];
		}
	}

	public int goldVal
	{
		get
		{
			return args[3];
		}
	}
}
