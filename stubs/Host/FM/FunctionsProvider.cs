// Stand-in for the host framework (function manager): the menu-function states and the file dialog.
using System;
using System.Collections.Generic;
using FunctionsManager.Managers;
using GUILibraryInterfaces.DialogBox;

namespace DD.FM.Architecture
{
    /// <summary>
    /// The host function manager seen by the plug-in.
    /// </summary>
    public interface IFunctionsProvider
    {
        void ChangeFunctionState(string group, string functionId, string key, string value);

        object GetFunctionState(string group, string functionId, string key);

        void EnableNotifications(bool enable);

        object[] DisplayFileDialogBox(FileDialogSettings settings);
    }

    /// <summary>
    /// Keeps the menu-function states and tells the host (FunctionStateChanged) when one changes.
    /// </summary>
    public class FunctionsProvider : IFunctionsProvider
    {
        private readonly FunctionStateTable states = new FunctionStateTable();
        private readonly List<string[]> heldBack = new List<string[]>();
        private bool notificationsEnabled = true;

        /// <summary>
        /// Raised with group, function, state name and new value when a state changes while notifications are on.
        /// </summary>
        public event Action<string, string, string, string> FunctionStateChanged;

        public void ChangeFunctionState(string group, string functionId, string key, string value)
        {
            if (!states.Set(group, functionId, key, value))
            {
                return;
            }
            if (notificationsEnabled)
            {
                Notify(group, functionId, key, value);
            }
            else
            {
                heldBack.Add(new[] { group, functionId, key, value });
            }
        }

        /// <summary>
        /// A bool for "true"/"false" in any case (false when never set), else the stored text.
        /// </summary>
        public object GetFunctionState(string group, string functionId, string key)
        {
            string value = states.Get(group, functionId, key);
            bool parsed;
            if (value == null)
            {
                return false;
            }
            if (bool.TryParse(value, out parsed))
            {
                return parsed;
            }
            return value;
        }

        /// <summary>
        /// Turns the change notifications off or on; turning them on sends the changes held back meanwhile.
        /// </summary>
        public void EnableNotifications(bool enable)
        {
            notificationsEnabled = enable;
            if (!enable)
            {
                return;
            }
            string[][] pending = heldBack.ToArray();
            heldBack.Clear();
            foreach (string[] change in pending)
            {
                Notify(change[0], change[1], change[2], change[3]);
            }
        }

        public object[] DisplayFileDialogBox(FileDialogSettings settings)
        {
            return DialogHost.ShowFileDialog(settings);
        }

        private void Notify(string group, string functionId, string key, string value)
        {
            Action<string, string, string, string> handler = FunctionStateChanged;
            if (handler != null)
            {
                handler(group, functionId, key, value);
            }
        }
    }
}
