// Gives the static fields of the game and of the services' stand-ins back the values they had at the first start, as a new process on
// the device would have them, so that each Game (a test, a run) starts afresh.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

static class Statics
{
    static List<KeyValuePair<FieldInfo, object>> initial;

    sealed class Items
    {
        public readonly List<object> list = new List<object>();
    }

    public static void Reset()
    {
        if (initial == null)
        {
            initial = new List<KeyValuePair<FieldInfo, object>>();
            // The outside services' stand-ins start afresh too; the engine resets itself.
            foreach (Type type in typeof(global::MonoBehaviour).Assembly.GetTypes()
                .Concat(typeof(EtceteraAndroid).Assembly.GetTypes().Where(t => t.Namespace != "UnityEngine")))
            {
                if (type.ContainsGenericParameters)
                {
                    continue;
                }
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsLiteral)
                    {
                        initial.Add(new KeyValuePair<FieldInfo, object>(f, Keep(f.GetValue(null))));
                    }
                }
            }
            return;
        }
        foreach (KeyValuePair<FieldInfo, object> pair in initial)
        {
            Items items = pair.Value as Items;
            object now = pair.Key.GetValue(null);
            if (items == null)
            {
                if (!pair.Key.IsInitOnly)
                {
                    pair.Key.SetValue(null, pair.Value is Array array ? array.Clone() : pair.Value);
                }
            }
            else if (now is IDictionary dictionary)
            {
                dictionary.Clear();
                foreach (DictionaryEntry entry in items.list)
                {
                    dictionary.Add(entry.Key, entry.Value);
                }
            }
            else if (now is IList list)
            {
                list.Clear();
                foreach (object item in items.list)
                {
                    list.Add(item);
                }
            }
            else if (now != null)
            {
                now.GetType().GetMethod("Clear").Invoke(now, null);
            }
        }
    }

    // Collections are kept by their items, since the game fills the same instances later.
    static object Keep(object value)
    {
        if (value is Array array)
        {
            return array.Clone();
        }
        if (value is ICollection collection && value.GetType().GetMethod("Clear") != null)
        {
            Items items = new Items();
            foreach (object item in value is IDictionary dictionary ? (IEnumerable)Entries(dictionary) : collection)
            {
                items.list.Add(item);
            }
            return items;
        }
        return value;
    }

    static List<DictionaryEntry> Entries(IDictionary dictionary)
    {
        List<DictionaryEntry> entries = new List<DictionaryEntry>();
        foreach (DictionaryEntry entry in dictionary)
        {
            entries.Add(entry);
        }
        return entries;
    }
}
