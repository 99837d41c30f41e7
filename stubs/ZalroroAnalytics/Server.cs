// Stand-in for the Zalroro analytics server: prints each report it receives and keeps the lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace ZalroroAnalytics
{
    public static class Server
    {
        public static readonly List<string> received = new List<string>();

        // One line: the report's name, its fields, then the custom variables that came with it.
        public static void Receive(string name, Dictionary<string, object> fields, Dictionary<string, object> variables)
        {
            string line = "Zalroro server: " + name + " " + Text(fields) + " | " + Text(variables);
            received.Add(line);
            Debug.Log(line);
        }

        static string Text(Dictionary<string, object> values)
        {
            return string.Join(", ", values.Select(f => f.Key + "=" + Convert.ToString(f.Value, CultureInfo.InvariantCulture)));
        }
    }
}
