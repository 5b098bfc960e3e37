// Stand-in for the ScopeGUI library (services): the scope run-control availability (start, stop, force trigger,
// configure) and the steps before an acquisition starts.
using System;
using System.Collections.Generic;
using ScopeGUI.Architecture.ScopeModel;

namespace ScopeGUI.Services
{
    /// <summary>
    /// The availability of the scope's run commands, and the events that prepare a start.
    /// </summary>
    public interface IScopeServices
    {
        event EventHandler<ScopeStateEnableEventArgs> ScopeConfigureEnable;

        event EventHandler<ScopeStateEnableEventArgs> ScopeForceTriggerStartEnable;

        event EventHandler<ScopeStateEnableEventArgs> ScopeForceTriggerStopEnable;

        event EventHandler<ScopeStateEnableEventArgs> ScopeStartEnable;

        event EventHandler<ScopeStateEnableEventArgs> ScopeStopEnable;

        /// <summary>
        /// Raised before a start: Enable true when the kept traces are to be rotated (keep trace on).
        /// </summary>
        event EventHandler<ScopeStateEnableEventArgs> ProcessKeepTrace;

        /// <summary>
        /// Raised just before the acquisition starts; the view then sets up the chart and asks for the start.
        /// </summary>
        event EventHandler<PrepareToExecuteEventArgs> PrepareToExecute;

        /// <summary>
        /// READY and at least one enabled channel.
        /// </summary>
        bool StartEnable { get; }

        /// <summary>
        /// While running.
        /// </summary>
        bool StopEnable { get; }

        /// <summary>
        /// While waiting for the trigger.
        /// </summary>
        bool ForceStartEnable { get; }

        /// <summary>
        /// While a StartStop recording waits for its stop condition.
        /// </summary>
        bool ForceStopEnable { get; }

        /// <summary>
        /// When READY: the configuration may be changed.
        /// </summary>
        bool ConfigureEnable { get; }
    }

    /// <summary>
    /// IScopeServices over the configuration's acquisition: re-raises its enable changes (on the acquisition's thread).
    /// </summary>
    public class ScopeServices : IScopeServices
    {
        private readonly ScopeConfiguration configuration;
        private readonly object sync = new object();
        private bool lastStart;
        private bool lastStop;
        private bool lastForceStart;
        private bool lastForceStop;
        private bool lastConfigure;

        public ScopeServices(ScopeConfiguration configuration)
        {
            this.configuration = configuration;
            ScopeAcquisition acquisition = configuration.Acquisition;
            lastStart = StartEnable;
            lastStop = StopEnable;
            lastForceStart = ForceStartEnable;
            lastForceStop = ForceStopEnable;
            lastConfigure = ConfigureEnable;
            acquisition.StartEnableChange += OnAcquisitionChanged;
            acquisition.StopEnableChange += OnAcquisitionChanged;
            acquisition.ForceTriggerEnableChange += OnAcquisitionChanged;
            acquisition.ScopeStateCurrentChanged += OnAcquisitionChanged;
            acquisition.StatusChange += OnAcquisitionChanged;
        }

        public event EventHandler<ScopeStateEnableEventArgs> ScopeConfigureEnable;

        public event EventHandler<ScopeStateEnableEventArgs> ScopeForceTriggerStartEnable;

        public event EventHandler<ScopeStateEnableEventArgs> ScopeForceTriggerStopEnable;

        public event EventHandler<ScopeStateEnableEventArgs> ScopeStartEnable;

        public event EventHandler<ScopeStateEnableEventArgs> ScopeStopEnable;

        public event EventHandler<ScopeStateEnableEventArgs> ProcessKeepTrace;

        public event EventHandler<PrepareToExecuteEventArgs> PrepareToExecute;

        public bool StartEnable
        {
            get { return configuration.Acquisition.StartEnable; }
        }

        public bool StopEnable
        {
            get { return configuration.Acquisition.StopEnable; }
        }

        public bool ForceStartEnable
        {
            get { return configuration.Acquisition.ForceTriggerEnable; }
        }

        public bool ForceStopEnable
        {
            get { return configuration.Acquisition.ForceStopEnable; }
        }

        public bool ConfigureEnable
        {
            get { return configuration.Acquisition.ScopeStateCurrent == ScopeStates.READY; }
        }

        /// <summary>
        /// The first step of a start: raises ProcessKeepTrace (Enable = the acquisition's KeepTrace) and then
        /// PrepareToExecute, whose handler (the view) sets up the chart and asks for the acquisition start.
        /// Returns false (raising nothing) when StartEnable is false.
        /// </summary>
        public bool PrepareStart()
        {
            if (!StartEnable)
            {
                return false;
            }
            EventHandler<ScopeStateEnableEventArgs> keepTrace = ProcessKeepTrace;
            if (keepTrace != null)
            {
                keepTrace(this, new ScopeStateEnableEventArgs(configuration.Acquisition.KeepTrace));
            }
            EventHandler<PrepareToExecuteEventArgs> prepare = PrepareToExecute;
            if (prepare != null)
            {
                prepare(this, new PrepareToExecuteEventArgs());
            }
            return true;
        }

        private void OnAcquisitionChanged(object sender, EventArgs e)
        {
            List<KeyValuePair<EventHandler<ScopeStateEnableEventArgs>, bool>> changes = new List<KeyValuePair<EventHandler<ScopeStateEnableEventArgs>, bool>>();
            lock (sync)
            {
                Compare(changes, ScopeStartEnable, StartEnable, ref lastStart);
                Compare(changes, ScopeStopEnable, StopEnable, ref lastStop);
                Compare(changes, ScopeForceTriggerStartEnable, ForceStartEnable, ref lastForceStart);
                Compare(changes, ScopeForceTriggerStopEnable, ForceStopEnable, ref lastForceStop);
                Compare(changes, ScopeConfigureEnable, ConfigureEnable, ref lastConfigure);
            }
            foreach (KeyValuePair<EventHandler<ScopeStateEnableEventArgs>, bool> change in changes)
            {
                if (change.Key != null)
                {
                    change.Key(this, new ScopeStateEnableEventArgs(change.Value));
                }
            }
        }

        private static void Compare(List<KeyValuePair<EventHandler<ScopeStateEnableEventArgs>, bool>> changes,
            EventHandler<ScopeStateEnableEventArgs> handler, bool value, ref bool last)
        {
            if (value != last)
            {
                last = value;
                changes.Add(new KeyValuePair<EventHandler<ScopeStateEnableEventArgs>, bool>(handler, value));
            }
        }
    }

    /// <summary>
    /// A command's new availability.
    /// </summary>
    public class ScopeStateEnableEventArgs : EventArgs
    {
        public ScopeStateEnableEventArgs(bool enable)
        {
            Enable = enable;
        }

        public bool Enable { get; private set; }
    }

    /// <summary>
    /// The acquisition is about to start.
    /// </summary>
    public class PrepareToExecuteEventArgs : EventArgs
    {
    }
}
