// Stand-in for the ScopeGUI library (acquisition): samples the enabled channels' parameters on the drive at the chosen
// rate for the chosen duration on a background thread, waits for the trigger, moves through the scope states, reports
// the capture parameters' values at the trigger and hands the samples on as traces.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using ScopeGUI.ScopeData;

namespace ScopeGUI.Architecture.ScopeModel
{
    /// <summary>
    /// The acquisition state machine (IScopeConfiguration.Acquisition). Start runs it on a background thread; all its
    /// events after Start are raised on that thread (a view marshals them with Invoke/BeginInvoke); the capture values it
    /// reports at the trigger reach the capture data on the thread that called Start.
    /// A run with a duration is TimedRun, then TimedRunCompleted, then READY; without one it is Run until Stop (or until
    /// the StartStop stop condition), keeping a rolling window of the last RollingWindowMs.
    /// </summary>
    public class ScopeAcquisition
    {
        /// <summary>
        /// Length of the rolling window of a run without duration, ms.
        /// </summary>
        public const double RollingWindowMs = 10000;

        /// <summary>
        /// In Auto mode the recording starts after this time (ms) when the trigger is not met.
        /// </summary>
        public const double AutoTriggerTimeoutMs = 1000;

        /// <summary>
        /// Samples are handed on (TraceDataUpdated) at most this often, ms.
        /// </summary>
        public const int UpdateIntervalMs = 50;

        public const string StatusReady = "Ready";
        public const string StatusWaiting = "Waiting for trigger";
        public const string StatusTriggered = "Triggered";
        public const string StatusRecording = "Recording";
        public const string StatusCompleted = "Completed";
        public const string StatusStopped = "Stopped";

        private readonly ScopeConfiguration configuration;
        private readonly object sync = new object();
        private readonly AutoResetEvent wake = new AutoResetEvent(false);
        private Thread worker;
        private volatile bool stopRequested;
        private volatile bool forceRequested;
        private ScopeStates state = ScopeStates.READY;
        private bool waitingForTrigger;
        private bool recordingStartStop;
        private string status = StatusReady;
        private double remainingTime = 100;
        private bool raisedStartEnable;
        private bool raisedStopEnable;
        private bool raisedForceEnable;
        private bool raisedForceStopEnable;
        private bool hasEnabledChannel;
        private List<ChannelData> recordingChannels = new List<ChannelData>();

        /// <summary>
        /// The acquisition of the configuration's active scope, on its drive.
        /// </summary>
        public ScopeAcquisition(ScopeConfiguration configuration)
        {
            this.configuration = configuration;
        }

        public event EventHandler RemainingTimeChange;

        /// <summary>
        /// Raised when Run changes.
        /// </summary>
        public event EventHandler RunChange;

        public event EventHandler StartEnableChange;

        public event EventHandler StatusChange;

        public event EventHandler StopEnableChange;

        /// <summary>
        /// Raised when ForceTriggerEnable (waiting for the trigger) or ForceStopEnable changes.
        /// </summary>
        public event EventHandler ForceTriggerEnableChange;

        public event EventHandler ScopeStateCurrentChanged;

        /// <summary>
        /// Raised by Start (on the caller's thread) after the traces of RecordingChannels were emptied, before any sample.
        /// </summary>
        public event EventHandler AcquisitionStarted;

        /// <summary>
        /// New samples: one entry per trace that got samples.
        /// </summary>
        public event EventHandler<TraceDataUpdatedEventArgs> TraceDataUpdated;

        /// <summary>
        /// The run ended (completed, or stopped by Stop), before the state goes back to READY.
        /// </summary>
        public event EventHandler<AcquisitionCompletedEventArgs> AcquisitionCompleted;

        public ScopeStates ScopeStateCurrent
        {
            get { lock (sync) { return state; } }
        }

        /// <summary>
        /// True while acquiring (state other than READY).
        /// </summary>
        public bool Run
        {
            get { return ScopeStateCurrent != ScopeStates.READY; }
        }

        /// <summary>
        /// READY and at least one channel of the active scope switched on.
        /// </summary>
        public bool StartEnable
        {
            get { lock (sync) { return ComputeStartEnable(); } }
        }

        /// <summary>
        /// True while Run or TimedRun.
        /// </summary>
        public bool StopEnable
        {
            get { lock (sync) { return ComputeStopEnable(); } }
        }

        /// <summary>
        /// True while waiting for the trigger.
        /// </summary>
        public bool ForceTriggerEnable
        {
            get { lock (sync) { return waitingForTrigger && worker != null; } }
        }

        /// <summary>
        /// True while a StartStop recording waits for its stop condition.
        /// </summary>
        public bool ForceStopEnable
        {
            get { lock (sync) { return recordingStartStop && worker != null; } }
        }

        public string Status
        {
            get { lock (sync) { return status; } }
        }

        /// <summary>
        /// Percent of a timed run's duration still to record (100 before the recording starts, 0 at its end).
        /// </summary>
        public double RemainingTime
        {
            get { lock (sync) { return remainingTime; } }
        }

        /// <summary>
        /// Keep-trace mode as the trace widget set it (the services then ask the view to rotate the kept traces before each start).
        /// </summary>
        public bool KeepTrace { get; set; }

        /// <summary>
        /// The channels recorded by the current (or last) run.
        /// </summary>
        public IList<ChannelData> RecordingChannels
        {
            get { lock (sync) { return recordingChannels.AsReadOnly(); } }
        }

        /// <summary>
        /// Starts recording the enabled channels of the active scope into their active traces (emptied first, with the
        /// settings values of now stored in them). Returns false when StartEnable is false.
        /// </summary>
        public bool Start()
        {
            Plan plan;
            lock (sync)
            {
                if (!ComputeStartEnable())
                {
                    return false;
                }
                plan = BuildPlan();
                recordingChannels = plan.Channels;
                state = plan.Duration > 0 ? ScopeStates.TimedRun : ScopeStates.Run;
                waitingForTrigger = plan.Start.HasConditions;
                recordingStartStop = false;
                status = waitingForTrigger ? StatusWaiting : StatusRecording;
                remainingTime = 100;
                stopRequested = false;
                forceRequested = false;
                worker = new Thread(() => Work(plan));
                worker.IsBackground = true;
                worker.Name = "ScopeAcquisition";
            }

            Raise(AcquisitionStarted);
            Raise(ScopeStateCurrentChanged);
            Raise(RunChange);
            Raise(StatusChange);
            Raise(RemainingTimeChange);
            RaiseEnables();
            worker.Start();
            return true;
        }

        /// <summary>
        /// Ends the run; the state goes back to READY on the acquisition thread shortly after.
        /// </summary>
        public void Stop()
        {
            stopRequested = true;
            wake.Set();
        }

        /// <summary>
        /// Starts the recording at once when waiting for the trigger; during a StartStop recording, ends it at once.
        /// </summary>
        public void ForceTrigger()
        {
            forceRequested = true;
            wake.Set();
        }

        /// <summary>
        /// Raises the enable events whose value changed (called when channels were added, removed or switched).
        /// </summary>
        public void RefreshEnables()
        {
            RaiseEnables();
        }

        private bool ComputeStartEnable()
        {
            return state == ScopeStates.READY && worker == null && HasEnabledChannel();
        }

        /// <summary>
        /// Whether the active scope has a channel switched on; the last answer when the channel list is being changed
        /// by another thread.
        /// </summary>
        private bool HasEnabledChannel()
        {
            try
            {
                hasEnabledChannel = configuration.ActiveScope.EnabledChannels.Count > 0;
            }
            catch (InvalidOperationException)
            {
            }
            return hasEnabledChannel;
        }

        private bool ComputeStopEnable()
        {
            return worker != null && (state == ScopeStates.Run || state == ScopeStates.TimedRun);
        }

        private Plan BuildPlan()
        {
            ScopeModel scope = configuration.ActiveScope;
            Plan plan = new Plan();
            plan.Rate = scope.Sampling.Rate > 0 ? scope.Sampling.Rate : 10;
            plan.Duration = scope.Sampling.Duration;
            plan.Capture = scope.Capture;
            plan.Context = SynchronizationContext.Current;
            TriggerSettings trigger = scope.Triggers.ActiveTrigger;
            plan.Mode = trigger.Mode == null ? "Single" : trigger.Mode.Id;
            TriggerEntry startEntry = trigger.TriggerList[0];
            plan.StartDelay = Math.Max(0, startEntry.Delay);
            if (trigger.IsStartStop)
            {
                // StartStop uses the first condition of the Start and of the Stop trigger.
                TriggerEntry stopEntry = trigger.TriggerList[1];
                plan.Start = new TriggerEvaluator(FirstCondition(startEntry), startEntry.Filter, ReadRaw);
                plan.StopDelay = Math.Max(0, stopEntry.Delay);
                plan.Stop = new TriggerEvaluator(FirstCondition(stopEntry), stopEntry.Filter, ReadRaw);
                if (!plan.Stop.HasConditions)
                {
                    plan.Stop = null;
                }
            }
            else
            {
                plan.Start = new TriggerEvaluator(startEntry.SetConditions, startEntry.Filter, ReadRaw);
            }

            scope.SettingsData.UpdateParameterSettingsModel();
            List<string> paths = scope.SettingsData.ParameterPaths;
            List<string> values = scope.SettingsData.ParameterValues;
            foreach (ChannelParameterInfo parameter in scope.EnabledChannels)
            {
                ChannelData channel = configuration.GetOrCreateChannelData(parameter);
                TraceData trace = channel.ActiveTraceData;
                trace.Clear();
                trace.Type = TraceType.Intern;
                trace.Name = parameter.Id;
                trace.ParameterId = parameter.Id;
                trace.ParameterPath = parameter.Path;
                trace.DeviceName = parameter.DeviceName;
                trace.AxisLabelY = parameter.Parameter.Unit ?? string.Empty;
                trace.SetSettingsValues(paths, values);
                plan.Channels.Add(channel);
                plan.Traces.Add(trace);
                plan.Paths.Add(parameter.Path);
            }
            return plan;
        }

        private static List<TriggerParameterInfo> FirstCondition(TriggerEntry entry)
        {
            List<TriggerParameterInfo> list = new List<TriggerParameterInfo>();
            if (entry.Conditions[0].IsSet)
            {
                list.Add(entry.Conditions[0].TriggerParameter);
            }
            return list;
        }

        private long ReadRaw(string path)
        {
            return long.Parse(configuration.Drive.ReadRaw(path), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private void Work(Plan plan)
        {
            bool completed = false;
            Exception failure = null;
            try
            {
                completed = Sample(plan);
            }
            catch (Exception e)
            {
                failure = e;
            }
            Finish(plan, completed, failure);
        }

        /// <summary>
        /// The sampling loop; true when the run completed, false when it was stopped.
        /// </summary>
        private bool Sample(Plan plan)
        {
            Stopwatch clock = Stopwatch.StartNew();
            bool rolling = plan.Duration <= 0;
            bool waiting = plan.Start.HasConditions;
            bool recording = !waiting;
            double recordStart = 0;
            double stopAt = double.NaN;
            long conditionTick = 0;
            long sampleIndex = 0;
            double lastFlush = 0;
            int lastPercent = 100;
            List<Dictionary<double, double>> pending = new List<Dictionary<double, double>>();
            foreach (TraceData trace in plan.Traces)
            {
                pending.Add(new Dictionary<double, double>());
            }
            if (recording)
            {
                ReportCaptures(plan);
            }

            while (!stopRequested)
            {
                double now = clock.Elapsed.TotalMilliseconds;
                bool completed = false;

                if (waiting)
                {
                    bool fire = forceRequested;
                    double fireAt = now;
                    while (!fire && conditionTick * plan.Rate <= now)
                    {
                        double t = conditionTick * plan.Rate;
                        conditionTick++;
                        if (plan.Start.Update(t))
                        {
                            fire = true;
                            fireAt = t;
                        }
                    }
                    if (!fire && plan.Mode == "Auto" && now >= AutoTriggerTimeoutMs)
                    {
                        fire = true;
                    }
                    if (fire)
                    {
                        ReportCaptures(plan);
                        forceRequested = false;
                        waiting = false;
                        recordStart = fireAt + plan.StartDelay;
                        SetWaiting(false, recordStart > now ? StatusTriggered : StatusRecording);
                    }
                }

                if (!waiting && !recording && now >= recordStart)
                {
                    recording = true;
                    SetWaiting(false, StatusRecording);
                    if (plan.Stop != null)
                    {
                        SetRecordingStartStop(true);
                    }
                }

                if (recording)
                {
                    if (plan.Stop != null && forceRequested && double.IsNaN(stopAt))
                    {
                        forceRequested = false;
                        stopAt = now;
                    }
                    while (true)
                    {
                        double offset = sampleIndex * plan.Rate;
                        if (plan.Duration > 0 && offset >= plan.Duration)
                        {
                            completed = true;
                            break;
                        }
                        if (!double.IsNaN(stopAt) && recordStart + offset > stopAt)
                        {
                            completed = true;
                            break;
                        }
                        if (recordStart + offset > now)
                        {
                            break;
                        }
                        double x = offset / 1000.0;
                        for (int i = 0; i < plan.Paths.Count; i++)
                        {
                            pending[i][x] = configuration.Drive.ReadNumeric(plan.Paths[i]);
                        }
                        if (plan.Stop != null && double.IsNaN(stopAt) && plan.Stop.Update(recordStart + offset))
                        {
                            stopAt = recordStart + offset + plan.StopDelay;
                        }
                        sampleIndex++;
                    }

                    if (completed || now - lastFlush >= UpdateIntervalMs)
                    {
                        Flush(plan, pending, rolling);
                        lastFlush = now;
                        if (plan.Duration > 0)
                        {
                            int percent = completed ? 0 : (int)Math.Max(0, Math.Round(100.0 * (1.0 - (sampleIndex * plan.Rate) / plan.Duration)));
                            if (percent != lastPercent)
                            {
                                lastPercent = percent;
                                SetRemainingTime(percent);
                            }
                        }
                    }
                    if (completed)
                    {
                        return true;
                    }
                }

                double due = waiting ? conditionTick * plan.Rate : recording ? recordStart + sampleIndex * plan.Rate : recordStart;
                double delay = due - clock.Elapsed.TotalMilliseconds;
                if (delay >= 1)
                {
                    wake.WaitOne((int)Math.Min(delay, UpdateIntervalMs));
                }
            }

            Flush(plan, pending, rolling);
            return false;
        }

        /// <summary>
        /// Captures the shown value of each capture parameter now, when the run triggers (or starts without a trigger), and
        /// reports them through the capture data on the thread that started the run.
        /// </summary>
        private static void ReportCaptures(Plan plan)
        {
            List<CaptureDataParameterInfo> parameters = new List<CaptureDataParameterInfo>(plan.Capture.ParametersList);
            List<string> values = parameters.ConvertAll(CaptureData.ShownValue);
            SendOrPostCallback report = state =>
            {
                for (int i = 0; i < parameters.Count; i++)
                {
                    plan.Capture.ReportValue(parameters[i].Path, parameters[i].DeviceName, values[i]);
                }
            };
            if (plan.Context == null)
            {
                report(null);
            }
            else
            {
                plan.Context.Post(report, null);
            }
        }

        /// <summary>
        /// Adds the pending samples to the traces (new dictionaries, so readers keep a stable one) and raises TraceDataUpdated.
        /// </summary>
        private void Flush(Plan plan, List<Dictionary<double, double>> pending, bool rolling)
        {
            List<TraceUpdate> updates = new List<TraceUpdate>();
            for (int i = 0; i < plan.Traces.Count; i++)
            {
                if (pending[i].Count == 0)
                {
                    continue;
                }
                TraceData trace = plan.Traces[i];
                Dictionary<double, double> data = new Dictionary<double, double>(trace.Data);
                double last = double.MinValue;
                foreach (KeyValuePair<double, double> point in pending[i])
                {
                    data[point.Key] = point.Value;
                    last = Math.Max(last, point.Key);
                }
                if (rolling)
                {
                    double oldest = last - RollingWindowMs / 1000.0;
                    List<double> old = new List<double>();
                    foreach (double x in data.Keys)
                    {
                        if (x < oldest)
                        {
                            old.Add(x);
                        }
                    }
                    foreach (double x in old)
                    {
                        data.Remove(x);
                    }
                }
                trace.Data = data;
                updates.Add(new TraceUpdate(plan.Channels[i], trace, pending[i], data));
                pending[i] = new Dictionary<double, double>();
            }
            if (updates.Count == 0)
            {
                return;
            }
            EventHandler<TraceDataUpdatedEventArgs> handler = TraceDataUpdated;
            if (handler != null)
            {
                handler(this, new TraceDataUpdatedEventArgs(updates, rolling));
            }
        }

        private void Finish(Plan plan, bool completed, Exception failure)
        {
            try
            {
                if (completed && plan.Duration > 0)
                {
                    lock (sync)
                    {
                        state = ScopeStates.TimedRunCompleted;
                        status = StatusCompleted;
                        remainingTime = 0;
                        waitingForTrigger = false;
                        recordingStartStop = false;
                    }
                    Raise(ScopeStateCurrentChanged);
                    Raise(StatusChange);
                    Raise(RemainingTimeChange);
                    RaiseEnables();
                }

                try
                {
                    configuration.PersistTraces();
                }
                catch (Exception e)
                {
                    Debug.WriteLine("Persisting the traces failed: " + e.Message);
                }
                EventHandler<AcquisitionCompletedEventArgs> completedHandler = AcquisitionCompleted;
                if (completedHandler != null)
                {
                    completedHandler(this, new AcquisitionCompletedEventArgs(!completed, failure));
                }
            }
            finally
            {
                lock (sync)
                {
                    state = ScopeStates.READY;
                    status = failure != null ? StatusStopped + ": " + failure.Message : completed ? StatusCompleted : StatusStopped;
                    waitingForTrigger = false;
                    recordingStartStop = false;
                    worker = null;
                }
                try
                {
                    Raise(StatusChange);
                    Raise(RunChange);
                    RaiseEnables();
                    Raise(ScopeStateCurrentChanged);
                }
                catch (Exception e)
                {
                    // The acquisition thread ends here; an error of a subscriber must not end the program.
                    Debug.WriteLine("A subscriber of the acquisition failed: " + e);
                }
            }
        }

        private void SetWaiting(bool waiting, string newStatus)
        {
            bool statusChanged;
            lock (sync)
            {
                waitingForTrigger = waiting;
                statusChanged = status != newStatus;
                status = newStatus;
            }
            if (statusChanged)
            {
                Raise(StatusChange);
            }
            RaiseEnables();
        }

        private void SetRecordingStartStop(bool value)
        {
            lock (sync)
            {
                recordingStartStop = value;
            }
            RaiseEnables();
        }

        private void SetRemainingTime(double percent)
        {
            lock (sync)
            {
                remainingTime = percent;
            }
            Raise(RemainingTimeChange);
        }

        private void RaiseEnables()
        {
            bool start;
            bool stop;
            bool force;
            bool startChanged;
            bool stopChanged;
            bool forceChanged;
            lock (sync)
            {
                start = ComputeStartEnable();
                stop = ComputeStopEnable();
                force = waitingForTrigger && worker != null;
                bool forceStop = recordingStartStop && worker != null;
                startChanged = start != raisedStartEnable;
                stopChanged = stop != raisedStopEnable;
                forceChanged = force != raisedForceEnable || forceStop != raisedForceStopEnable;
                raisedStartEnable = start;
                raisedStopEnable = stop;
                raisedForceEnable = force;
                raisedForceStopEnable = forceStop;
            }
            if (startChanged)
            {
                Raise(StartEnableChange);
            }
            if (stopChanged)
            {
                Raise(StopEnableChange);
            }
            if (forceChanged)
            {
                Raise(ForceTriggerEnableChange);
            }
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private sealed class Plan
        {
            public Plan()
            {
                Channels = new List<ChannelData>();
                Traces = new List<TraceData>();
                Paths = new List<string>();
            }

            public double Rate;
            public double Duration;
            public string Mode;
            public double StartDelay;
            public double StopDelay;
            public TriggerEvaluator Start;
            public TriggerEvaluator Stop;
            public CaptureData Capture;
            public SynchronizationContext Context;
            public List<ChannelData> Channels;
            public List<TraceData> Traces;
            public List<string> Paths;
        }
    }

    /// <summary>
    /// New samples of one trace.
    /// </summary>
    public class TraceUpdate
    {
        public TraceUpdate(ChannelData channel, TraceData trace, Dictionary<double, double> newPoints, Dictionary<double, double> data)
        {
            Channel = channel;
            Trace = trace;
            NewPoints = newPoints;
            Data = data;
        }

        public ChannelData Channel { get; private set; }

        public TraceData Trace { get; private set; }

        /// <summary>
        /// Only the samples added now (x in s).
        /// </summary>
        public Dictionary<double, double> NewPoints { get; private set; }

        /// <summary>
        /// All the trace's samples now (the dictionary Trace.Data was set to; not changed afterwards).
        /// </summary>
        public Dictionary<double, double> Data { get; private set; }
    }

    /// <summary>
    /// New samples of one or more traces.
    /// </summary>
    public class TraceDataUpdatedEventArgs : EventArgs
    {
        public TraceDataUpdatedEventArgs(IList<TraceUpdate> updates, bool rolling)
        {
            Updates = updates;
            Rolling = rolling;
        }

        public IList<TraceUpdate> Updates { get; private set; }

        /// <summary>
        /// True for a run without duration, whose traces keep only the last RollingWindowMs.
        /// </summary>
        public bool Rolling { get; private set; }

        /// <summary>
        /// The ids of the updated traces.
        /// </summary>
        public List<string> TraceIds
        {
            get
            {
                List<string> ids = new List<string>();
                foreach (TraceUpdate update in Updates)
                {
                    ids.Add(update.Trace.Id);
                }
                return ids;
            }
        }
    }

    /// <summary>
    /// How a run ended.
    /// </summary>
    public class AcquisitionCompletedEventArgs : EventArgs
    {
        public AcquisitionCompletedEventArgs(bool stopped, Exception error)
        {
            Stopped = stopped;
            Error = error;
        }

        /// <summary>
        /// True when ended by Stop (or an error), false when the run completed.
        /// </summary>
        public bool Stopped { get; private set; }

        /// <summary>
        /// The error that ended the run, or null.
        /// </summary>
        public Exception Error { get; private set; }
    }
}
