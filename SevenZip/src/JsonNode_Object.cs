/*
 * Holds a JSON object as a dictionary from key to node. Scan reads quoted keys with
 * JsonNode_ValueString and values through MyJson.ScanFirst, and ToString writes compact JSON with
 * escaped keys.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class JsonNode_Object : Dictionary<string, IJsonNode>, IJsonNode
{
	public jsontype type
	{
		get { return jsontype.Object; }
	}

	public void Scan(ScanObj scan)
	{
		string json = scan.json;
		// scan.seed sits on '{'. Whitespace may follow it and may surround every ':' and ','.
		int i = JsonNode_Array.SkipSpace(json, scan.seed + 1);
		if (json[i] == '}')
		{
			scan.seed = i + 1;
			return;
		}
		while (true)
		{
			// key
			JsonNode_ValueString key = new JsonNode_ValueString();
			// Keys must be quoted strings. A bare key throws here, giving the index of its first
			// character.
			if (json[i] != '\"')
				throw new Exception("key expected at " + i);
			scan.seed = i;
			key.Scan(scan);
			i = JsonNode_Array.SkipSpace(json, scan.seed);
			if (json[i] != ':')
				throw new Exception(": expected at " + i);
			// value
			i = JsonNode_Array.SkipSpace(json, i + 1);
			IJsonNode node = MyJson.ScanFirst(json[i]);
			scan.seed = i;
			node.Scan(scan);
			// A repeated key keeps the value read last, because the indexer overwrites.
			this[key.AsString()] = node;

			i = JsonNode_Array.SkipSpace(json, scan.seed);
			if (json[i] == ',')
			{
				i = JsonNode_Array.SkipSpace(json, i + 1);
				continue;
			}
			if (json[i] == '}')
			{
				// seed ends just past '}', so the caller resumes right after the object.
				scan.seed = i + 1;
				return;
			}
			throw new Exception(", or } expected at " + i);
		}
	}

	public IDictionary<string, IJsonNode> asDict()
	{
		return this;
	}

	public IList<IJsonNode> AsList()
	{
		throw new InvalidCastException("object is not a list");
	}

	public int AsInt()
	{
		throw new InvalidCastException("object is not a number");
	}

	public long AsLong()
	{
		throw new InvalidCastException("object is not a number");
	}

	public float AsFloat()
	{
		throw new InvalidCastException("object is not a number");
	}

	public double AsDouble()
	{
		throw new InvalidCastException("object is not a number");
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
		StringBuilder sb = new StringBuilder("{");
		bool first = true;
		// Pairs come out in the dictionary's enumeration order, joined by commas.
		foreach (var item in this)
		{
			if (!first)
				sb.Append(',');
			first = false;
			sb.Append(JsonNode_ValueString.Quote(item.Key));
			sb.Append(':');
			sb.Append(item.Value.ToString());
		}
		sb.Append('}');
		return sb.ToString();
	}
}
