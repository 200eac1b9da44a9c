/*
 * Turns JSON text into objects whose types live in the interpreted assembly, where a plain
 * reflection-based deserializer cannot build them. With useSystemAssem on, the text goes straight
 * to JsonUtil; otherwise MyJson parses it into nodes and the private FromJsonToObjT chooses by
 * node kind and requested T. Several container shapes holding interpreted instances are built by
 * hand, and other shapes fall back to JsonUtil on the node's text. fromJson builds one
 * CLRSharp_Instance of a given interpreted type, runs its parameterless constructor and fills each
 * non-static field whose JSON value is present and not null, recursing through SubTypes for nested
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CLRSharp;

public class MyJsonConvert
{
    /// <summary>
    /// realType describes the element instance type, such as the value type of a dictionary, and
    /// never the container. T selects the container shape, and the caller casts the returned
    /// object.
    /// </summary>
    public static object FromJsonToObjT<T>(object realType, string json)
    {
        if (MonoManager.Ins.useSystemAssem)
        {
            return JsonUtil.DeserializeObject<T>(json);
        }
        else
        {
            var node = MyJson.Parse(json);
            return FromJsonToObjT<T>(realType, node);
        }
    }

    /// <summary>
    /// Only object and array roots are handled. A string, number or null root falls through and
    /// returns null.
    /// </summary>
    static object FromJsonToObjT<T>(object realType, IJsonNode node)
    {
        if (node.type == jsontype.Object)
        {
            // Each value object becomes an instance of realType under its JSON key. For example,
            // {"a":{...},"b":{...}} gives two entries, "a" and "b".
            if (typeof(T) == typeof(Dictionary<string, CLRSharp_Instance>))
            {
                Dictionary<string, CLRSharp_Instance> retdic = new Dictionary<string, CLRSharp_Instance>();
                var dic = node.asDict();

                foreach (var item in dic)
                {
                    var subobj = fromJson(realType, item.Value) as CLRSharp_Instance;
                    retdic.Add(item.Key, subobj);
                }

                return retdic;
            }
            else if (typeof(T) == typeof(Dictionary<string, List<CLRSharp_Instance>>))
            {
                // Every value must be a JSON array; each element becomes an instance of realType.
                Dictionary<string, List<CLRSharp_Instance>> retdic = new Dictionary<string, List<CLRSharp_Instance>>();
                var dic = node.asDict();

                foreach (var item in dic)
                {
                    var iList = item.Value as JsonNode_Array;
                    var retlist = new List<CLRSharp_Instance>();
                    foreach (var iitem in iList)
                    {
                        retlist.Add(fromJson(realType, iitem) as CLRSharp_Instance);
                    }
                    retdic.Add(item.Key, retlist);
                }

                return retdic;
            }
            else if (typeof(T) == typeof(Dictionary<string, List<int>>))
            {
                // Every value must be an array of numbers, and each is read with AsInt.
                Dictionary<string, List<int>> retdic = new Dictionary<string, List<int>>();
                var dic = node.asDict();

                foreach (var item in dic)
                {
                    var iList = item.Value as JsonNode_Array;
                    var retlist = new List<int>();
                    foreach (var iitem in iList)
                    {
                        retlist.Add(iitem.AsInt());
                    }
                    retdic.Add(item.Key, retlist);
                }
                return retdic;
            }
            else if (typeof(T) == typeof(CLRSharp_Instance))
            {
                // The whole root object is built as a single instance of realType.
                return fromJson(realType, node);
            }
            else
            {
                // Any other T round-trips through the node's JSON text into JsonUtil.
                return JsonUtil.DeserializeObject<T>(node.ToString());
            }
        }
        else if (node.type == jsontype.Array)
        {
            JsonNode_Array list = node as JsonNode_Array;

            // Each array element becomes an instance of realType, keeping the JSON order.
            if (typeof(T) == typeof(List<CLRSharp_Instance>))
            {
                var retlist = new List<CLRSharp_Instance>();

                foreach (var item in list)
                {
                    var temp = fromJson(realType, item) as CLRSharp_Instance;
                    retlist.Add(temp);
                }

                return retlist;
            }
            else if (typeof(T) == typeof(List<List<CLRSharp_Instance>>))
            {
                var listinstance = new List<List<CLRSharp_Instance>>();
                // The explicit JsonNode_Array cast in the foreach means every element must itself
                // be an array. For example, [[{...}],[]] gives two inner lists, the second empty.
                foreach (JsonNode_Array item in list)
                {
                    var temp = new List<CLRSharp_Instance>();
                    foreach (var element in item)
                    {
                        var instance = fromJson(realType, element) as CLRSharp_Instance;
                        temp.Add(instance);
                    }
                    listinstance.Add(temp);
                }

                return listinstance;
            }
            else if(typeof(T) == typeof(List<List<string>>))
            {
                // The same nested-array rule applies, with each leaf read through AsString.
                var liststring = new List<List<string>>();
                foreach(JsonNode_Array item in list)
                {
                    var temp = new List<string>();
                    foreach(var element in item)
                    {
                        temp.Add(element.AsString());
                    }
                    liststring.Add(temp);
                }

                return liststring;
            }
            else if(typeof(T) == typeof(List<List<int>>))
            {
                // The same nested-array rule applies, with each leaf read through AsInt.
                var listint = new List<List<int>>();
                foreach(JsonNode_Array item in list)
                {
                    var temp = new List<int>();
                    foreach(var element in item)
                    {
                        temp.Add(element.AsInt());
                    }
                    listint.Add(temp);
                }
                return listint;
            }
            else
            {
                // A list of plain classes (the hot-update part's types load as such) goes the object's way.
                return JsonUtil.DeserializeObject<T>(node.ToString());
            }

        }
        // Reached only for roots that are neither objects nor arrays.
        return null;
    }

    /// <summary>
    /// Only Type_Common_CLRSharp types are built; any other type, including a system type, yields
    /// null. tempData is expected to be a JSON object.
    /// </summary>
    private static object fromJson(object realType, IJsonNode tempData)
    {
        var clrtype = realType as ICLRType;

        if (clrtype is Type_Common_CLRSharp)
        {
            // The instance is created and then its parameterless constructor runs on it. Fields
            // that are absent or null in the JSON keep whatever value the constructor left.
            var newrealType = new CLRSharp_Instance((ICLRType_Sharp)clrtype);

            clrtype.GetMethod(".ctor", MethodParamList.constEmpty()).Invoke(null, newrealType, new object[0]);
            var fNames = clrtype.GetFieldNames();

            foreach (var fName in fNames)
            {
                var field = clrtype.GetField(fName);
                // Static fields belong to the type, not to the instance, so they are never filled
                // from JSON.
                if (field.isStatic)
                {
                    continue;
                }

                var jsonNode = tempData as JsonNode_Object;
                if (!jsonNode.ContainsKey(fName))
                {
                    continue;
                }

                // An explicit JSON null is skipped, not assigned, so the constructor's value
                // remains.
                if (jsonNode[fName].IsNull())
                {
                    continue;
                }

                if (field.FieldType == null)
                {
                    continue;
                }

                // The checks run in order and the first match wins. Enums and the recursive
                // fallback come last, so a field whose type is listed earlier never reaches them.
                if (field.FieldType.TypeForSystem == typeof(int))
                {
                    newrealType.Fields[fName] = jsonNode[fName].AsInt();
                }
                else if (field.FieldType.TypeForSystem == typeof(long))
                {
                    newrealType.Fields[fName] = jsonNode[fName].AsLong();
                }
                else if (field.FieldType.TypeForSystem == typeof(float))
                {
                    newrealType.Fields[fName] = jsonNode[fName].AsFloat();
                }
                else if (field.FieldType.TypeForSystem == typeof(double))
                {
                    newrealType.Fields[fName] = jsonNode[fName].AsDouble();
                }
                else if (field.FieldType.TypeForSystem == typeof(string))
                {
                    newrealType.Fields[fName] = jsonNode[fName].AsString();
                }
                else if (field.FieldType.TypeForSystem == typeof(List<string>))
                {
                    var list = new List<string>();
                    newrealType.Fields[fName] = list;

                    // The foreach casts each element to JsonNode_ValueString, so every element
                    // must be a string node, and the explicit conversion yields the string.
                    foreach (JsonNode_ValueString key in jsonNode[fName].AsList())
                    {
                        list.Add((string)key);
                    }
                }
                else if (field.FieldType.TypeForSystem == typeof(List<int>))
                {
                    var list = new List<int>();
                    newrealType.Fields[fName] = list;

                    // Every element must be a number node, and the explicit conversion to int
                    // produces each value; the float and double lists below follow the same
                    // pattern.
                    foreach (JsonNode_ValueNumber key in jsonNode[fName].AsList())
                    {
                        list.Add((int)key);
                    }
                }
                else if (field.FieldType.TypeForSystem == typeof(List<float>))
                {
                    var list = new List<float>();
                    newrealType.Fields[fName] = list;

                    foreach (JsonNode_ValueNumber key in jsonNode[fName].AsList())
                    {
                        list.Add((float)key);
                    }
                }
                else if (field.FieldType.TypeForSystem == typeof(List<double>))
                {
                    var list = new List<double>();
                    newrealType.Fields[fName] = list;

                    foreach (JsonNode_ValueNumber key in jsonNode[fName].AsList())
                    {
                        list.Add((double)key);
                    }
                }
                else if (field.FieldType.TypeForSystem == typeof(List<CLRSharp_Instance>))
                {
                    var subjNode = jsonNode[fName] as JsonNode_Array;
                    var list = new List<CLRSharp_Instance>();
                    newrealType.Fields[fName] = list;

                    // SubTypes[0] is the list's element type and becomes realType for each nested
                    // object.
                    var subType = field.FieldType.SubTypes[0];
                    foreach (JsonNode_Object key in subjNode.AsList())
                    {
                        list.Add(fromJson(subType, key) as CLRSharp_Instance);
                    }
                }
                else if (field.FieldType.TypeForSystem == typeof(string[]))
                {
                    // Array fields are filled through a temporary list and assigned only after
                    // ToArray, while List fields are assigned first and filled in place.
                    var list = new List<string>();
                    foreach (JsonNode_ValueString node in jsonNode[fName].AsList())
                    {
                        list.Add((string)node);
                    }
                    newrealType.Fields[fName] = list.ToArray();
                }
                else if (field.FieldType.TypeForSystem == typeof(int[]))
                {
                    var list = new List<int>();
                    foreach (JsonNode_ValueNumber key in jsonNode[fName].AsList())
                    {
                        list.Add((int)key);
                    }
                    newrealType.Fields[fName] = list.ToArray();
                }
                else if (field.FieldType.TypeForSystem == typeof(float[]))
                {
                    var list = new List<float>();
                    foreach (JsonNode_ValueNumber key in jsonNode[fName].AsList())
                    {
                        list.Add((float)key);
                    }
                    newrealType.Fields[fName] = list.ToArray();
                }
                else if (field.FieldType.TypeForSystem == typeof(double[]))
                {
                    var list = new List<double>();
                    foreach (JsonNode_ValueNumber key in jsonNode[fName].AsList())
                    {
                        list.Add((double)key);
                    }
                    newrealType.Fields[fName] = list.ToArray();
                }
                else if (field.FieldType.TypeForSystem == typeof(CLRSharp_Instance[]))
                {
                    var subjNode = jsonNode[fName] as JsonNode_Array;
                    var list = new List<CLRSharp_Instance>();

                    // SubTypes[0] gives the array's element type for the recursive build.
                    var subType = field.FieldType.SubTypes[0];
                    foreach (JsonNode_Object key in subjNode.AsList())
                    {
                        list.Add(fromJson(subType, key) as CLRSharp_Instance);
                    }
                    newrealType.Fields[fName] = list.ToArray();
                }
                else if (field.FieldType.TypeForSystem == typeof(List<List<string>>))
                {
                    // Only string values are supported at the leaves; every inner element is read
                    // with AsString.
                    var list = jsonNode[fName] as JsonNode_Array;
                    var retlist = new List<List<string>>();
                    foreach (JsonNode_Array item in list.AsList())
                    {
                        var temp = new List<string>();
                        foreach (var str in item)
                        {
                            temp.Add(str.AsString());
                        }
                        retlist.Add(temp);
                    }
                    newrealType.Fields[fName] = retlist;
                }
                else if (field.FieldType.TypeForSystem == typeof(List<List<CLRSharp_Instance>>))
                {
                    var list = jsonNode[fName] as JsonNode_Array;
                    var retlist = new List<List<CLRSharp_Instance>>();
                    newrealType.Fields[fName] = retlist;

                    foreach (JsonNode_Array item in list.AsList())
                    {
                        var temp = new List<CLRSharp_Instance>();
                        // Two levels down, SubTypes[0].SubTypes[0] is the element type of the
                        // inner list.
                        var type = field.FieldType.SubTypes[0].SubTypes[0];
                        foreach (JsonNode_Object element in item.AsList())
                        {
                            temp.Add(fromJson(type, element) as CLRSharp_Instance);
                        }
                        retlist.Add(temp);
                    }
                }
                else if (field.FieldType.TypeForSystem == typeof(Dictionary<string, CLRSharp_Instance>))
                {
                    var dic = new Dictionary<string, CLRSharp_Instance>();

                    foreach (var dickey in jsonNode[fName].asDict())
                    {
                        var jsonInstance = dickey.Value as JsonNode_Object;
                        var mapKey = dickey.Key;
                        // SubTypes[1] is the dictionary's value type, and the JSON keys become the
                        // map keys unchanged.
                        var mapValue = fromJson(field.FieldType.SubTypes[1], jsonInstance) as CLRSharp_Instance;
                        dic.Add(mapKey, mapValue);
                    }

                    newrealType.Fields[fName] = dic;
                }
                else if (field.FieldType.TypeForSystem == typeof(Dictionary<string, List<CLRSharp_Instance>>))
                {
                    var dic = new Dictionary<string, List<CLRSharp_Instance>>();
                    foreach (var dickey in jsonNode[fName].asDict())
                    {
                        var instanceList = dickey.Value as JsonNode_Array;
                        var retlist = new List<CLRSharp_Instance>();
                        // The value type's first subtype is the element type of each list.
                        var subType = field.FieldType.SubTypes[1].SubTypes[0];
                        foreach (JsonNode_Object instance in instanceList.AsList())
                        {
                            retlist.Add(fromJson(subType, instance) as CLRSharp_Instance);
                        }
                        dic.Add(dickey.Key, retlist);
                    }
                    newrealType.Fields[fName] = dic;
                }
                else if (field.FieldType.TypeForSystem == typeof(Dictionary<string, List<string>>))
                {
                    var dic = new Dictionary<string, List<string>>();
                    foreach (var dickey in jsonNode[fName].asDict())
                    {
                        var stringList = dickey.Value as JsonNode_Array;
                        var retlist = new List<string>();
                        foreach (JsonNode_ValueString str in stringList.AsList())
                        {
                            retlist.Add(str.AsString());
                        }
                        dic.Add(dickey.Key, retlist);
                    }
                    newrealType.Fields[fName] = dic;
                }
                else if (field.FieldType.TypeForSystem == typeof(Dictionary<string, string>))
                {
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    foreach (var item in jsonNode[fName].asDict())
                    {
                        // Every value is read with AsString whatever its JSON kind.
                        dic.Add(item.Key, item.Value.AsString());
                    }
                    newrealType.Fields[fName] = dic;
                }
                else if (field.FieldType.TypeForSystem == typeof(CLRSharp_Instance))
                {
                    // A nested single instance is built from the field's own type, and its JSON
                    // value must be an object.
                    newrealType.Fields[fName] = fromJson(field.FieldType, jsonNode[fName] as JsonNode_Object);
                }
                else if (field.FieldType.TypeForSystem == typeof(bool))
                {
                    // bool.Parse accepts only true or false, ignoring case and surrounding
                    // whitespace, and throws FormatException on any other text from the node.
                    newrealType.Fields[fName] = bool.Parse(jsonNode[fName].ToString());
                }
                else if (field.FieldType.TypeForSystem == typeof(short))
                {
                    // Narrowed from AsInt with a plain cast. Without overflow checking,
                    // out-of-range values wrap; for a byte, 300 becomes 44.
                    newrealType.Fields[fName] = (short)jsonNode[fName].AsInt();
                }
                else if (field.FieldType.TypeForSystem == typeof(byte))
                {
                    newrealType.Fields[fName] = (byte)jsonNode[fName].AsInt();
                }
                else if (field.FieldType.TypeForSystem != null && field.FieldType.TypeForSystem.IsEnum)
                {
                    // Enum.ToObject accepts any integer, including values with no named member;
                    // for example, 7 becomes (E)7.
                    newrealType.Fields[fName] = Enum.ToObject(field.FieldType.TypeForSystem, jsonNode[fName].AsInt());
                }
                else
                {
                    // Recurses with the field's own type. Types that are not interpreted come back
                    // as null, so the field is set to null.
                    newrealType.Fields[fName] = fromJson(field.FieldType, jsonNode[fName]);
                }
            }
            // Returned even when no field matched, holding only what the constructor set.
            return newrealType;
        }
        return null;
    }
}
