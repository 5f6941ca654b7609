/*
 * Reads a named entry from a string-keyed dictionary, cast to T, and gives default(T) when the
 * dictionary is missing or lacks the key.
 */
using System.Collections.Generic;
using System.Web;
using System.Collections;

namespace Infragistics.Web.UI.GridControls
{
    public static class DictionarySerialization
    {
        public static T GetValue<T>(object dictionary, string name)
        {
            // Any object that is not an IDictionary<string, object> becomes null here, so the
            // result is default(T).
            return GetValue<T>(dictionary as IDictionary<string, object>, name);
        }

        public static T GetValue<T>(IDictionary<string, object> dictionary, string name)
        {
            if (dictionary != null && dictionary.ContainsKey(name))
            {
                return (T)((IDictionary<string, object>)dictionary)[name];
            }

            return default(T);
        }
    }
}
