/*
 * Reads a quoted JSON string and undoes its escapes. Quote and ToString write it back quoted and
 * escaped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

public class JsonNode_ValueString : IJsonNode
{
	public string value;

	public jsontype type
	{
		get { return jsontype.String; }
	}

	public void Scan(ScanObj scan)
	{
		string json = scan.json;
		StringBuilder sb = new StringBuilder();
		// scan.seed sits on the opening quote. Reading stops at the first quote not preceded by a
		// backslash, and seed ends just past it.
		int i = scan.seed + 1;
		while (json[i] != '\"')
		{
			char c = json[i];
			if (c == '\\')
			{
				i++;
				c = json[i];
				// Escapes not listed here, such as a backslash before a quote, a slash or another
				// backslash, keep that character itself.
				switch (c)
				{
				case 'b': c = '\b'; break;
				case 'f': c = '\f'; break;
				case 'n': c = '\n'; break;
				case 'r': c = '\r'; break;
				case 't': c = '\t'; break;
				case 'u':
					// The four hex digits after u give the character. i moves onto the last digit,
					// and the loop's i++ steps past it.
					c = (char)int.Parse(json.Substring(i + 1, 4), NumberStyles.HexNumber);
					i += 4;
					break;
				}
			}
			sb.Append(c);
			i++;
		}
		value = sb.ToString();
		scan.seed = i + 1;
	}

	public static string Quote(string str)
	{
		StringBuilder sb = new StringBuilder("\"");
		foreach (char c in str)
		{
			switch (c)
			{
			case '\"': sb.Append("\\\""); break;
			case '\\': sb.Append("\\\\"); break;
			case '\n': sb.Append("\\n"); break;
			case '\r': sb.Append("\\r"); break;
			case '\t': sb.Append("\\t"); break;
			case '\b': sb.Append("\\b"); break;
			case '\f': sb.Append("\\f"); break;
			default:
				if (c < ' ')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
				break;
			}
		}
		sb.Append('\"');
		return sb.ToString();
	}

	public static explicit operator string(JsonNode_ValueString node)
	{
		return node.value;
	}

	public IDictionary<string, IJsonNode> asDict()
	{
		throw new InvalidCastException("string is not an object");
	}

	public IList<IJsonNode> AsList()
	{
		throw new InvalidCastException("string is not a list");
	}

	public int AsInt()
	{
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
		return value;
	}

	public bool IsNull()
	{
		return false;
	}

	public override string ToString()
	{
		return Quote(value);
	}
}
