/*
 * Wraps Json.NET serialization and turns a parsed JSON object into plain Dictionary, List and
 * primitive values. ToDictionary parses the text once. ProcessJsonObject and ProcessJsonArray then
 * walk the token tree, calling ProcessJsonValue on each entry, which recurses back into them for
 * nested objects and arrays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class JSONConvert
{
    //Convert.SerializeObject for dictonary
    public static string ToJson(Dictionary<string, object> value, bool indent = false)
    {
        // Indent switches between indented, multi-line output and the default single-line form.
        return Newtonsoft.Json.JsonConvert.SerializeObject(value, indent ? Newtonsoft.Json.Formatting.Indented : Newtonsoft.Json.Formatting.None);
    }

    public static string ToJson(object obj)
    {
        return Newtonsoft.Json.JsonConvert.SerializeObject(obj);
    }

    public static T Parse<T>(string strJson)
    {
        return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(strJson);
    }

    //Convert.DeserializeObject for dictionaries
    //converted to use JSON.Net for proper unicode handling and number parsing
    public static Dictionary<string, object> ToDictionary(string strJson)
    {
        // Date parsing is off, so date-like strings stay strings. The root must be a JSON object,
        // because the cast yields null for any other token.
        return ProcessJsonObject(Newtonsoft.Json.JsonConvert.DeserializeObject(strJson, new Newtonsoft.Json.JsonSerializerSettings { DateParseHandling = Newtonsoft.Json.DateParseHandling.None }) as Newtonsoft.Json.Linq.JObject);
    }

    static object ProcessJsonValue(Newtonsoft.Json.Linq.JToken entry)
    {
        switch (entry.Type)
        {
            case Newtonsoft.Json.Linq.JTokenType.Boolean:
                return (bool)entry;
            case Newtonsoft.Json.Linq.JTokenType.Float:
                // Narrowed to float, so only about seven significant digits survive.
                return (float)entry;
            case Newtonsoft.Json.Linq.JTokenType.Integer:
                long number = (long)entry;
                // Integers that fit in int become int, otherwise long. For example, 42 becomes an
                // int while 3000000000 stays a long.
                return number >= int.MinValue && number <= int.MaxValue ? (object)(int)number : number;
            case Newtonsoft.Json.Linq.JTokenType.String:
                return (string)entry;
            case Newtonsoft.Json.Linq.JTokenType.Array:
                return ProcessJsonArray((Newtonsoft.Json.Linq.JArray)entry);
            case Newtonsoft.Json.Linq.JTokenType.Object:
                return ProcessJsonObject((Newtonsoft.Json.Linq.JObject)entry);
        }
        // JSON null and any token type not listed above map to null.
        return null;
    }

    static Dictionary<string, object> ProcessJsonObject(Newtonsoft.Json.Linq.JObject rawJson)
    {
        var jObject = new Dictionary<string, object>();
        var enumerator = rawJson.GetEnumerator();
        while (enumerator.MoveNext())
        {
            jObject[enumerator.Current.Key] = ProcessJsonValue(enumerator.Current.Value);
        }
        return jObject;
    }

    static List<object> ProcessJsonArray(Newtonsoft.Json.Linq.JArray rawJson)
    {
        var jArray = new List<object>();
        for (int i = 0; i < rawJson.Count; i++)
        {
            // Element order is kept, and nested values are converted recursively.
            jArray.Add(ProcessJsonValue(rawJson[i]));
        }
        return jArray;
    }
}
