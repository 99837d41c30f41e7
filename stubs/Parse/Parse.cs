// Stand-in for the Parse SDK for Unity: objects saved to and queried from a local store (a JSON file beside the PlayerPrefs file).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiniJSON;

namespace Parse
{
    // Tasks come back completed; values read back are decoded as Parse does (Dictionary<string, object>, List<object>, long, double).
    public class ParseObject
    {
        internal static readonly JsonFile store = new JsonFile(".parse.json");
        readonly Dictionary<string, object> data = new Dictionary<string, object>();
        readonly string className;
        string objectId;

        public ParseObject(string className)
        {
            this.className = className;
        }

        public object this[string key]
        {
            get { return data[key]; }
            set { data[key] = value; }
        }

        public bool ContainsKey(string key)
        {
            return data.ContainsKey(key);
        }

        // As in Parse, this adds a new key: the key must not be there yet.
        public void Add(string key, object value)
        {
            data.Add(key, value);
        }

        public Task SaveAsync()
        {
            List<object> rows = store.List(className);
            Dictionary<string, object> row = rows.Cast<Dictionary<string, object>>().FirstOrDefault(r => objectId != null && (string)r["objectId"] == objectId);
            if (row == null)
            {
                // Ids here count up and are zero-padded, so the first row saved in a class gets
                // 0000000001. Parse gives random ten-character ids.
                objectId = (rows.Count + 1).ToString("D10");
                row = new Dictionary<string, object> { { "objectId", objectId } };
                rows.Add(row);
            }
            foreach (KeyValuePair<string, object> field in data)
            {
                row[field.Key] = Json.Deserialize(Json.Serialize(field.Value));
            }
            store.Save();
            return Task.CompletedTask;
        }

        public static ParseQuery<ParseObject> GetQuery(string className)
        {
            return new ParseQuery<ParseObject>(className);
        }

        internal static ParseObject Load(string className, Dictionary<string, object> row)
        {
            ParseObject o = new ParseObject(className);
            o.objectId = (string)row["objectId"];
            foreach (KeyValuePair<string, object> field in row.Where(f => f.Key != "objectId"))
            {
                o.data[field.Key] = Json.Deserialize(Json.Serialize(field.Value));
            }
            return o;
        }
    }

    public class ParseQuery<T> where T : ParseObject
    {
        readonly string className;
        readonly Func<Dictionary<string, object>, bool>[] filters;

        internal ParseQuery(string className, params Func<Dictionary<string, object>, bool>[] filters)
        {
            this.className = className;
            this.filters = filters;
        }

        ParseQuery<T> Where(Func<Dictionary<string, object>, bool> filter)
        {
            return new ParseQuery<T>(className, filters.Concat(new[] { filter }).ToArray());
        }

        public ParseQuery<T> WhereEqualTo(string key, object value)
        {
            string wanted = Json.Serialize(value);
            return Where(row => row.ContainsKey(key) && Json.Serialize(row[key]) == wanted);
        }

        public ParseQuery<T> WhereContainedIn<TIn>(string key, IEnumerable<TIn> values)
        {
            List<string> wanted = values.Select(v => Json.Serialize(v)).ToList();
            return Where(row => row.ContainsKey(key) && wanted.Contains(Json.Serialize(row[key])));
        }

        List<T> Run()
        {
            // Every matching row is returned here. A Parse query returns at most 100 unless a
            // limit is set.
            return ParseObject.store.List(className).Cast<Dictionary<string, object>>().Where(row => filters.All(f => f(row))).Select(row => (T)ParseObject.Load(className, row)).ToList();
        }

        public Task<IEnumerable<T>> FindAsync()
        {
            return Task.FromResult<IEnumerable<T>>(Run());
        }

        public Task<T> FirstAsync()
        {
            T first = Run().FirstOrDefault();
            // An empty result fails the task with InvalidOperationException here. Parse fails it
            // with a ParseException whose code is ObjectNotFound.
            return first == null ? Task.FromException<T>(new InvalidOperationException("No results matched the query.")) : Task.FromResult(first);
        }

        public Task<T> FirstOrDefaultAsync()
        {
            return Task.FromResult(Run().FirstOrDefault());
        }
    }

    public static class ParseExtensions
    {
        public static Task SaveAllAsync<T>(this IEnumerable<T> objects) where T : ParseObject
        {
            foreach (T o in objects)
            {
                o.SaveAsync();
            }
            return Task.CompletedTask;
        }
    }
}
