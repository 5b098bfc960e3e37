/*
 * Carries a delay value for either the start or the stop trigger, fixed at construction and read
 * back through get-only properties.
 */
using System;
using ScopeGUI;

namespace ScopePanel.Widgets.Trigger
{
    public class TriggerDelayEventArgs : EventArgs
    {
        /// <summary>
        /// Stored exactly as given; no unit or range check is made.
        /// </summary>
        private readonly double delay;
        private readonly StartStop triggerStartStopType;

        public TriggerDelayEventArgs(StartStop startStop, double delay)
        {
            triggerStartStopType = startStop;
            this.delay = delay;
        }

        public StartStop TriggerStartStopType
        {
            get { return triggerStartStopType; }
        }

        public double Delay
        {
            get { return delay; }
        }
    }
}
