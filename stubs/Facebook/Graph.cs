// Stand-in for Facebook's social graph: the device's user and friends, and the Open Graph objects and app requests they make.
using System.Collections.Generic;
using System.Linq;
using MiniJSON;

namespace Facebook
{
    public static class Graph
    {
        // The user signed in on this device comes first; "installed" is only present for friends who play the game.
        // The people are kept in the graph's file, written with these four when it has none.
        public static List<Dictionary<string, object>> people
        {
            get
            {
                if (!server.Data.ContainsKey("people"))
                {
                    server.Data["people"] = new List<object>
                    {
                        Person("100000000000000", "Alex", "Carter", "male", "04/12/1990", true),
                        Person("100000000000001", "Sam", "Lee", "female", "09/30/1988", true),
                        Person("100000000000002", "Kim", "Park", "female", "01/15/1995", true),
                        Person("100000000000003", "Dan", "Moss", "male", "07/02/1992", false)
                    };
                    server.Save();
                }
                return server.List("people").Cast<Dictionary<string, object>>().ToList();
            }
        }

        public static string MeId
        {
            get { return (string)people[0]["id"]; }
        }

        internal static readonly JsonFile server = new JsonFile(".facebook.json");

        static Dictionary<string, object> Person(string id, string first, string last, string gender, string birthday, bool installed)
        {
            Dictionary<string, object> p = new Dictionary<string, object>
            {
                { "id", id }, { "name", first + " " + last }, { "first_name", first }, { "last_name", last },
                { "gender", gender }, { "birthday", birthday }
            };
            if (installed)
            {
                p["installed"] = true;
            }
            return p;
        }

        internal static Dictionary<string, object> Find(string id)
        {
            return people.FirstOrDefault(p => (string)p["id"] == id);
        }

        internal static IEnumerable<Dictionary<string, object>> Friends
        {
            get { return people.Skip(1); }
        }
    }
}
