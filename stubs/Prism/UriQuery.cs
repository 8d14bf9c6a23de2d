// Stand-in for Prism 4's Microsoft.Practices.Prism.UriQuery: the query part of a navigation URI.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Practices.Prism
{
    public class UriQuery
    {
        private readonly List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();

        public UriQuery()
        {
        }

        /// <summary>
        /// Reads "a=1&amp;b=2" (with or without the leading '?').
        /// </summary>
        public UriQuery(string query)
        {
            foreach (string part in (query ?? "").TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int intEqual = part.IndexOf('=');
                string name = intEqual < 0 ? part : part.Substring(0, intEqual);
                string value = intEqual < 0 ? "" : part.Substring(intEqual + 1);
                Add(Uri.UnescapeDataString(name), Uri.UnescapeDataString(value));
            }
        }

        public void Add(string name, string value)
        {
            entries.Add(new KeyValuePair<string, string>(name, value));
        }

        public string this[string name]
        {
            get
            {
                return entries.Where(e => e.Key == name).Select(e => e.Value).FirstOrDefault();
            }
        }

        public override string ToString()
        {
            if (entries.Count == 0)
            {
                return "";
            }
            return "?" + string.Join("&", entries.Select(e => Uri.EscapeDataString(e.Key) + "=" + Uri.EscapeDataString(e.Value ?? "")));
        }
    }
}
