// Stand-in for MiniJSON and the Facebook SDK's copy of it (Facebook.MiniJSON), handing on to System.Text.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

namespace MiniJSON
{
    // Objects come back as Dictionary<string, object>, arrays as List<object>, whole numbers as long, others as double.
    public static class Json
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static object Deserialize(string json)
        {
            try
            {
                using (JsonDocument document = JsonDocument.Parse(json))
                {
                    return Read(document.RootElement);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        static object Read(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> table = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        table[p.Name] = Read(p.Value);
                    }
                    return table;
                case JsonValueKind.Array:
                    return e.EnumerateArray().Select(Read).ToList();
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    long whole;
                    return e.TryGetInt64(out whole) ? (object)whole : e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        public static string Serialize(object obj)
        {
            // An object of a type MiniJSON does not know is written here with its public
            // properties. MiniJSON writes such an object as the string from its ToString.
            return JsonSerializer.Serialize(obj, obj == null ? typeof(object) : obj.GetType(), options);
        }
    }

    // A JSON document kept in a file named after the PlayerPrefs file (in memory while none is open): a service's local data.
    internal sealed class JsonFile
    {
        readonly string suffix;
        string path;
        Dictionary<string, object> data;

        internal JsonFile(string suffix)
        {
            this.suffix = suffix;
        }

        internal Dictionary<string, object> Data
        {
            get
            {
                string file = PlayerPrefs.FilePath == null ? null : Path.ChangeExtension(PlayerPrefs.FilePath, suffix);
                if (data == null || file != path)
                {
                    path = file;
                    data = (file != null && File.Exists(file) ? Json.Deserialize(File.ReadAllText(file)) : null) as Dictionary<string, object>;
                    data = data ?? new Dictionary<string, object>();
                }
                return data;
            }
        }

        internal List<object> List(string key)
        {
            object list;
            if (!Data.TryGetValue(key, out list))
            {
                Data[key] = list = new List<object>();
            }
            return (List<object>)list;
        }

        internal void Save()
        {
            if (path != null)
            {
                File.WriteAllText(path, Json.Serialize(data));
            }
        }
    }
}

namespace Facebook.MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            return global::MiniJSON.Json.Deserialize(json);
        }
    }
}
