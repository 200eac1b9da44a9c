/*
 * Parses a JSON string into an IJsonNode tree. Parse first turns each backslash-n pair into a real
 * newline and copies other escape pairs unchanged. Scan then skips leading whitespace, picks a
 * node type from the first other character, stores that index in seed and lets the node read the
 * rest. Any exception is rethrown, wrapped with the input text.
 */
using System;
using System.Text;

public class ScanObj
{
    public string json;
    public int seed;
}

public class MyJson
{
    public static IJsonNode Parse(string json)
    {
        try
        {
            ScanObj scan = new ScanObj();
            scan.json = ReplaceNewlineEscapes(json);
            scan.seed = 0;
            IJsonNode node = Scan(scan);
            return node;
        }
        catch (Exception ex)
        {
            throw new Exception("parse err:" + json, ex);
        }
    }

    private static string ReplaceNewlineEscapes(string json)
    {
        StringBuilder sb = new StringBuilder(json.Length);
        for (int i = 0; i < json.Length; i++)
        {
            char c = json[i];
            // A backslash is consumed together with the next character, so for backslash,
            // backslash, n the pair is copied as is and the n stays a letter.
            if (c == '\\' && i + 1 < json.Length)
            {
                char next = json[i + 1];
                if (next == 'n')
                {
                    sb.Append('\n');
                }
                else
                {
                    sb.Append(c);
                    sb.Append(next);
                }
                i++;
            }
            else
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }

    internal static IJsonNode Scan(ScanObj scan)
    {
        for (int i = 0; i < scan.json.Length; i ++)
        {
            IJsonNode node = ScanFirst(scan.json[i]);
            if (node != null)
            {
                scan.seed = i;
                node.Scan(scan);
                return node;
            }

        }
		// Empty or all-whitespace input returns null instead of throwing.
		return null;
    }

    internal static IJsonNode ScanFirst(char c)
    {
        if (c == ' ' || c == '\n' || c == '\r' || c == '\t')
        {
            return null;
        }
        if (c == '{')
        {
            return new JsonNode_Object();
        }
        if (c == '[')
        {
            return new JsonNode_Array();
        }
        if (c == '\"')
        {
            return new JsonNode_ValueString();
        }
        // Any other character, including a digit, minus, t, f or n, starts a number node.
        return new JsonNode_ValueNumber();

    }
}
