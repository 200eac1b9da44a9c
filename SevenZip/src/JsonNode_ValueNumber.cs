/*
 * Keeps a bare JSON token as its raw text and parses it only when a typed value is asked for.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Any bare value: a number, or the words true, false and null, kept as written.
/// </summary>
public class JsonNode_ValueNumber : IJsonNode
{
	public string value;

	public jsontype type
	{
		get { return jsontype.Number; }
	}

	public void Scan(ScanObj scan)
	{
		string json = scan.json;
		int i = scan.seed;
		// The token runs until a comma, closing bracket or brace, whitespace, or the end of the
		// text. In "[12]" the token is "12", and seed stops on ']'.
		while (i < json.Length)
		{
			char c = json[i];
			if (c == ',' || c == '}' || c == ']' || c == ' ' || c == '\n' || c == '\r' || c == '\t')
				break;
			i++;
		}
		value = json.Substring(scan.seed, i - scan.seed);
		scan.seed = i;
	}

	public static explicit operator int(JsonNode_ValueNumber node)
	{
		return node.AsInt();
	}

	public static explicit operator float(JsonNode_ValueNumber node)
	{
		return node.AsFloat();
	}

	public static explicit operator double(JsonNode_ValueNumber node)
	{
		return node.AsDouble();
	}

	public IDictionary<string, IJsonNode> asDict()
	{
		throw new InvalidCastException(value + " is not an object");
	}

	public IList<IJsonNode> AsList()
	{
		throw new InvalidCastException(value + " is not a list");
	}

	public int AsInt()
	{
		// Parsing uses the invariant culture, so "1.5" reads the same in every locale. int.Parse
		// rejects "1.5" and "true" with a FormatException.
		return int.Parse(value, CultureInfo.InvariantCulture);
	}

	public long AsLong()
	{
		return long.Parse(value, CultureInfo.InvariantCulture);
	}

	public float AsFloat()
	{
		return float.Parse(value, CultureInfo.InvariantCulture);
	}

	public double AsDouble()
	{
		return double.Parse(value, CultureInfo.InvariantCulture);
	}

	public string AsString()
	{
		if (IsNull())
			return null;
		return value;
	}

	public bool IsNull()
	{
		// Only the exact token null counts here. AsString then returns a C# null.
		return value == "null";
	}

	public override string ToString()
	{
		return value;
	}
}
