/*
 * Wraps a trigger parameter object as event data, with a start/stop side that defaults to Start.
 */
using System;
using ScopeGUI;

namespace ScopePanel.Widgets.Trigger
{
    public class TriggerInfoUpdatedEventArgs : EventArgs
    {
        private readonly TriggerParameterInfo triggerParameter;
        /// <summary>
        /// Unlike the parameter reference, this can be reassigned after construction through the
        /// Type setter.
        /// </summary>
        private StartStop type;

        public TriggerInfoUpdatedEventArgs(TriggerParameterInfo triggerInfo)
        {
            triggerParameter = triggerInfo;
            type = StartStop.Start;
        }

        public TriggerParameterInfo TriggerParameter
        {
            get { return triggerParameter; }
        }

        public StartStop Type
        {
            get { return type; }
            set { type = value; }
        }
    }
}
