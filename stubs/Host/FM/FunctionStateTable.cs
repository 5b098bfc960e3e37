// Stand-in for the host framework (function manager): the table of menu-function states.
using System.Collections.Generic;

namespace FunctionsManager.Managers
{
    /// <summary>
    /// The states of the menu functions, as text, by group, function and state name.
    /// </summary>
    public class FunctionStateTable
    {
        private readonly Dictionary<string, string> states = new Dictionary<string, string>();

        /// <summary>
        /// Stores the state; true when it differs from what was stored.
        /// </summary>
        public bool Set(string group, string function, string key, string value)
        {
            string id = Id(group, function, key);
            string old;
            bool changed = !states.TryGetValue(id, out old) || old != value;
            states[id] = value;
            return changed;
        }

        /// <summary>
        /// The stored state; null when it was never set.
        /// </summary>
        public string Get(string group, string function, string key)
        {
            string value;
            states.TryGetValue(Id(group, function, key), out value);
            return value;
        }

        private static string Id(string group, string function, string key)
        {
            return group + "\u0001" + function + "\u0001" + key;
        }
    }
}
