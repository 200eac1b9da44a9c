/*
 * Wraps LitJson's JsonMapper for typed deserialization and serialization, and splits a raw
 * response string into its msg, tag and error parts.
 */
using System;
using LitJson;

public class JsonUtil
{
    public static T DeserializeObject<T>(string value)
    {
        T msgBase = JsonMapper.ToObject<T>(value);

        return msgBase;
    }

    public static string SerializeObject(object value)
    {
        string json = JsonMapper.ToJson(value);
        return json;
    }

    public static PkgResponse UnpackageHead(string value)
    {
        PkgResponse pr = new PkgResponse();
        // Any text before the first "{" is discarded; if there is no "{", IndexOf returns -1 and
        // Substring throws.
        int cutNum = value.IndexOf("{");
        string newStr = value.Substring(cutNum);

        JsonData json = JsonMapper.ToObject(newStr);

        // Each field is turned back into JSON text, so a string value keeps its quotes.
        pr.value = JsonMapper.ToJson(json["msg"]);
        pr.tag = JsonMapper.ToJson(json["tag"]);
        pr.error = JsonMapper.ToJson(json["error"]);

        return pr;
    }
}
