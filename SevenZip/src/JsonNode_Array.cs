/*
 * Holds a JSON array as a list of parsed nodes. Scan reads the elements one by one through
 * MyJson.ScanFirst and each node's own Scan, and ToString writes them back as compact JSON.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class JsonNode_Array : List<IJsonNode>, IJsonNode
{
	public jsontype type
	{
		get { return jsontype.Array; }
	}

	/// <summary>
	/// Skips spaces, tabs, carriage returns and newlines, and returns the first other index.
	/// </summary>
	internal static int SkipSpace(string json, int i)
	{
		while (json[i] == ' ' || json[i] == '\n' || json[i] == '\r' || json[i] == '\t')
			i++;
		return i;
	}

	public void Scan(ScanObj scan)
	{
		string json = scan.json;
		// scan.seed sits on '['. An empty array such as "[ ]" ends here, with seed just past ']'.
		int i = SkipSpace(json, scan.seed + 1);
		if (json[i] == ']')
		{
			scan.seed = i + 1;
			return;
		}
		while (true)
		{
			IJsonNode node = MyJson.ScanFirst(json[i]);
			scan.seed = i;
			node.Scan(scan);
			Add(node);

			// For "[1, 2]", the seed is at the comma after 1. Then 2 is read, and seed ends at 6.
			i = SkipSpace(json, scan.seed);
			if (json[i] == ',')
			{
				i = SkipSpace(json, i + 1);
				continue;
			}
			if (json[i] == ']')
			{
				scan.seed = i + 1;
				return;
			}
			throw new Exception(", or ] expected at " + i);
		}
	}

	public IDictionary<string, IJsonNode> asDict()
	{
		throw new InvalidCastException("array is not an object");
	}

	public IList<IJsonNode> AsList()
	{
		return this;
	}

	public int AsInt()
	{
		throw new InvalidCastException("array is not a number");
	}

	public long AsLong()
	{
		throw new InvalidCastException("array is not a number");
	}

	public float AsFloat()
	{
		throw new InvalidCastException("array is not a number");
	}

	public double AsDouble()
	{
		throw new InvalidCastException("array is not a number");
	}

	public string AsString()
	{
		return ToString();
	}

	public bool IsNull()
	{
		return false;
	}

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder("[");
		for (int i = 0; i < Count; i++)
		{
			if (i > 0)
				sb.Append(',');
			sb.Append(this[i].ToString());
		}
		sb.Append(']');
		return sb.ToString();
	}
}
