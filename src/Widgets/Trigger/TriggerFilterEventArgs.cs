/*
 * Carries a filter value for either the start or the stop trigger, fixed at construction and read
 * back through get-only properties.
 */
using System;
using ScopeGUI;

namespace ScopePanel.Widgets.Trigger
{
    public class TriggerFilterEventArgs : EventArgs
    {
        /// <summary>
        /// Stored exactly as given; no unit or range check is made.
        /// </summary>
        private readonly double filter;
        private readonly StartStop triggerStartStopType;

        public TriggerFilterEventArgs(StartStop startStop, double filter)
        {
            triggerStartStopType = startStop;
            this.filter = filter;
        }

        public StartStop TriggerStartStopType
        {
            get { return triggerStartStopType; }
        }

        public double Filter
        {
            get { return filter; }
        }
    }
}
