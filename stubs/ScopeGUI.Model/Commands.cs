// Stand-in for the ScopeGUI library (scope model): the commands that change the parameter lists of the model
// (channels, settings, capture data), each keeping a parameter at most once and the list within its maximum.
using System.Collections.Generic;

namespace ScopeGUI.Architecture.Commands
{
    /// <summary>
    /// Adds, removes, replaces and finds parameter infos in a list; a parameter is identified by Path and DeviceName.
    /// </summary>
    public static class ParameterListCommands
    {
        /// <summary>
        /// Index of the parameter at path of the device, or -1.
        /// </summary>
        public static int IndexOf<T>(IList<T> list, string path, string deviceName) where T : ParameterInfo
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null && list[i].Is(path, deviceName))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The parameter at path of the device, or null.
        /// </summary>
        public static T Find<T>(IList<T> list, string path, string deviceName) where T : ParameterInfo
        {
            int index = IndexOf(list, path, deviceName);
            return index < 0 ? null : list[index];
        }

        /// <summary>
        /// Appends the parameter; false when it is null, already in the list, or the list holds max entries (max below 0: no limit).
        /// </summary>
        public static bool Add<T>(IList<T> list, T parameter, int max) where T : ParameterInfo
        {
            if (parameter == null || IndexOf(list, parameter.Path, parameter.DeviceName) >= 0)
            {
                return false;
            }
            if (max >= 0 && list.Count >= max)
            {
                return false;
            }
            list.Add(parameter);
            return true;
        }

        /// <summary>
        /// Removes the parameter at path of the device; false when it is not in the list.
        /// </summary>
        public static bool Remove<T>(IList<T> list, string path, string deviceName) where T : ParameterInfo
        {
            int index = IndexOf(list, path, deviceName);
            if (index < 0)
            {
                return false;
            }
            list.RemoveAt(index);
            return true;
        }

        /// <summary>
        /// Puts newParameter in the place of oldParameter. The same parameter twice is accepted (a changed value is
        /// committed). False when oldParameter is not in the list or newParameter is already elsewhere in it.
        /// </summary>
        public static bool Replace<T>(IList<T> list, T oldParameter, T newParameter) where T : ParameterInfo
        {
            if (oldParameter == null || newParameter == null)
            {
                return false;
            }
            int index = IndexOf(list, oldParameter.Path, oldParameter.DeviceName);
            if (index < 0)
            {
                return false;
            }
            int other = IndexOf(list, newParameter.Path, newParameter.DeviceName);
            if (other >= 0 && other != index)
            {
                return false;
            }
            list[index] = newParameter;
            return true;
        }
    }
}
