// Stand-in for the ScopeGUI library (scope model): the values the model holds — choices, rate/duration tables,
// traces, channels and trigger conditions.
using System;
using System.Collections.Generic;
using System.Threading;

namespace ScopeGUI.Architecture.ScopeModel
{
    /// <summary>
    /// One selectable enumerated choice (trigger mode, type, link or view). Two objects with the same Id are equal.
    /// </summary>
    public class EnumDataObject
    {
        public EnumDataObject(string id, string label)
        {
            Id = id;
            Label = label;
        }

        public string Id { get; private set; }

        public string Label { get; private set; }

        public override bool Equals(object obj)
        {
            EnumDataObject other = obj as EnumDataObject;
            return other != null && string.Equals(other.Id, Id, StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            return Id == null ? 0 : Id.GetHashCode();
        }

        public override string ToString()
        {
            return Label;
        }
    }

    /// <summary>
    /// One selectable rate, duration, delay or filter: its label and its value in ms (-1 = none).
    /// </summary>
    public class RateDuration
    {
        public RateDuration(string label, double value)
        {
            Label = label;
            Value = value;
        }

        public string Label { get; private set; }

        public double Value { get; private set; }

        public override string ToString()
        {
            return Label;
        }
    }

    /// <summary>
    /// A named rate and duration; the IsUserSet entry stands for "chosen by hand".
    /// </summary>
    public class Preset
    {
        public Preset(string label, double rate, double duration, bool isUserSet)
        {
            Label = label;
            Rate = rate;
            Duration = duration;
            IsUserSet = isUserSet;
        }

        public string Label { get; private set; }

        /// <summary>
        /// ms per sample.
        /// </summary>
        public double Rate { get; private set; }

        /// <summary>
        /// ms.
        /// </summary>
        public double Duration { get; private set; }

        public bool IsUserSet { get; private set; }

        public override string ToString()
        {
            return Label;
        }
    }

    /// <summary>
    /// One allowed pair of rate (ms per sample) and duration (ms).
    /// </summary>
    public class Rdc
    {
        public Rdc(double rate, double duration)
        {
            Rate = rate;
            Duration = duration;
        }

        public double Rate { get; private set; }

        public double Duration { get; private set; }
    }

    /// <summary>
    /// One recorded trace: x in seconds to y. Data is replaced (never changed in place) while recording, so a reader
    /// may keep the dictionary it got.
    /// </summary>
    public class TraceData
    {
        private static int counter;

        /// <summary>
        /// A new empty trace with a unique Id ("T" + counter).
        /// </summary>
        public TraceData(string name, TraceType type)
        {
            Id = "T" + Interlocked.Increment(ref counter);
            Name = name;
            ParameterId = name;
            Type = type;
            AxisLabelX = "Time (s)";
            AxisLabelY = string.Empty;
            Comments = string.Empty;
            Data = new Dictionary<double, double>();
            ParametersSettingsPathsList = new List<string>();
            ParametersSettingsValuesList = new List<string>();
        }

        public string Id { get; private set; }

        /// <summary>
        /// The channel parameter's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The parameter Id, used when Name is empty.
        /// </summary>
        public string ParameterId { get; set; }

        /// <summary>
        /// The recorded parameter's path and device (empty for a trace of unknown origin).
        /// </summary>
        public string ParameterPath { get; set; }

        public string DeviceName { get; set; }

        public string Comments { get; set; }

        public string AxisLabelX { get; set; }

        /// <summary>
        /// The parameter's unit.
        /// </summary>
        public string AxisLabelY { get; set; }

        public TraceType Type { get; set; }

        /// <summary>
        /// x (s) to y.
        /// </summary>
        public Dictionary<double, double> Data { get; set; }

        /// <summary>
        /// Paths of the settings parameters at record time, index-aligned with ParametersSettingsValuesList.
        /// </summary>
        public List<string> ParametersSettingsPathsList { get; private set; }

        /// <summary>
        /// Raw values of the settings parameters at record time.
        /// </summary>
        public List<string> ParametersSettingsValuesList { get; private set; }

        /// <summary>
        /// Replaces the stored settings paths and values.
        /// </summary>
        public void SetSettingsValues(IList<string> paths, IList<string> values)
        {
            ParametersSettingsPathsList = new List<string>(paths);
            ParametersSettingsValuesList = new List<string>(values);
        }

        /// <summary>
        /// Empties the data, the settings values and the comment.
        /// </summary>
        public void Clear()
        {
            Data = new Dictionary<double, double>();
            ParametersSettingsPathsList = new List<string>();
            ParametersSettingsValuesList = new List<string>();
            Comments = string.Empty;
        }
    }

    /// <summary>
    /// A channel configured in the scope.
    /// </summary>
    public class ChannelInfo
    {
        public ChannelInfo(ChannelParameterInfo channelParamInfo)
        {
            ChannelParamInfo = channelParamInfo;
        }

        public ChannelParameterInfo ChannelParamInfo { get; set; }

        public string DeviceName
        {
            get { return ChannelParamInfo == null ? string.Empty : ChannelParamInfo.DeviceName; }
        }

        public string ParameterPath
        {
            get { return ChannelParamInfo == null ? string.Empty : ChannelParamInfo.Path; }
        }
    }

    /// <summary>
    /// A channel with its traces (element of IScopeConfiguration.ChannelLinkList), or the channel widget's load data
    /// carrying the maximum and the rate/duration tables (ScopeModel.ChannelsData).
    /// </summary>
    public class ChannelData
    {
        /// <summary>
        /// Number of trace slots in keep-trace mode.
        /// </summary>
        public const int KeptTraceSlots = 4;

        private static int counter;
        private int activeTrace = 1;

        /// <summary>
        /// A channel with one empty trace, ActiveTrace 1; Id "C" + counter.
        /// </summary>
        public ChannelData(ChannelParameterInfo channelParamInfo)
        {
            Id = "C" + Interlocked.Increment(ref counter);
            ChannelParamInfo = channelParamInfo;
            Traces = new List<TraceData>();
            if (channelParamInfo != null)
            {
                Traces.Add(NewTrace());
            }
            SupportedDurations = new List<RateDuration>();
            SupportedRates = new List<RateDuration>();
            SupportedPresetRates = new List<Preset>();
            SupportedRdc = new List<Rdc>();
        }

        /// <summary>
        /// The chart channel id.
        /// </summary>
        public string Id { get; private set; }

        public ChannelParameterInfo ChannelParamInfo { get; set; }

        /// <summary>
        /// One trace normally, KeptTraceSlots in keep-trace mode.
        /// </summary>
        public List<TraceData> Traces { get; private set; }

        /// <summary>
        /// The 1-based slot recorded into; a value past the last slot wraps round to 1.
        /// </summary>
        public int ActiveTrace
        {
            get { return activeTrace; }
            set
            {
                int count = Math.Max(1, Traces.Count);
                activeTrace = value < 1 ? 1 : ((value - 1) % count) + 1;
            }
        }

        /// <summary>
        /// The trace in the active slot (null when there is none).
        /// </summary>
        public TraceData ActiveTraceData
        {
            get { return activeTrace >= 1 && activeTrace <= Traces.Count ? Traces[activeTrace - 1] : null; }
        }

        public int ScopeMaxParameters { get; set; }

        public List<RateDuration> SupportedDurations { get; set; }

        public List<RateDuration> SupportedRates { get; set; }

        public List<Preset> SupportedPresetRates { get; set; }

        public List<Rdc> SupportedRdc { get; set; }

        /// <summary>
        /// Fills the trace list up to KeptTraceSlots with empty traces (keep trace switched on); returns the new ones.
        /// </summary>
        public List<TraceData> AddKeptTraceSlots()
        {
            List<TraceData> added = new List<TraceData>();
            while (ChannelParamInfo != null && Traces.Count < KeptTraceSlots)
            {
                TraceData trace = NewTrace();
                Traces.Add(trace);
                added.Add(trace);
            }
            return added;
        }

        /// <summary>
        /// Keeps only the active trace, in slot 1 (keep trace switched off); returns the traces dropped.
        /// </summary>
        public List<TraceData> DropKeptTraces()
        {
            List<TraceData> dropped = new List<TraceData>();
            TraceData active = ActiveTraceData;
            foreach (TraceData trace in Traces)
            {
                if (trace != null && trace != active)
                {
                    dropped.Add(trace);
                }
            }
            Traces.Clear();
            if (active != null)
            {
                Traces.Add(active);
            }
            else if (ChannelParamInfo != null)
            {
                Traces.Add(NewTrace());
            }
            activeTrace = 1;
            return dropped;
        }

        /// <summary>
        /// The trace of this channel with that id, or null.
        /// </summary>
        public TraceData FindTrace(string traceId)
        {
            return Traces.Find(t => t != null && t.Id == traceId);
        }

        private TraceData NewTrace()
        {
            TraceData trace = new TraceData(ChannelParamInfo.Id, TraceType.Intern);
            trace.ParameterPath = ChannelParamInfo.Path;
            trace.DeviceName = ChannelParamInfo.DeviceName;
            trace.AxisLabelY = ChannelParamInfo.Parameter.Unit ?? string.Empty;
            return trace;
        }
    }

    /// <summary>
    /// One condition slot of a trigger; empty while ParameterPath and ParameterDeviceName are empty.
    /// </summary>
    public class TriggerCondition
    {
        public TriggerCondition()
        {
            ParameterDeviceName = string.Empty;
            ParameterPath = string.Empty;
        }

        public string ParameterDeviceName { get; private set; }

        public string ParameterPath { get; private set; }

        /// <summary>
        /// The condition; null in an empty slot.
        /// </summary>
        public TriggerParameterInfo TriggerParameter { get; private set; }

        /// <summary>
        /// Whether a following condition is linked to this one.
        /// </summary>
        public bool Linked { get; set; }

        public bool IsSet
        {
            get { return TriggerParameter != null; }
        }

        /// <summary>
        /// Puts a condition in the slot (null empties it).
        /// </summary>
        public void Set(TriggerParameterInfo parameter)
        {
            TriggerParameter = parameter;
            ParameterDeviceName = parameter == null ? string.Empty : parameter.DeviceName;
            ParameterPath = parameter == null ? string.Empty : parameter.Path;
            if (parameter == null)
            {
                Linked = false;
            }
        }
    }

    /// <summary>
    /// One trigger (the Standard trigger, or the Start or Stop trigger of StartStop mode): delay, filter and a fixed
    /// number of condition slots, the set ones packed at the front.
    /// </summary>
    public class TriggerEntry
    {
        /// <summary>
        /// Number of condition slots.
        /// </summary>
        public const int MaxConditions = 10;

        public TriggerEntry()
        {
            Conditions = new List<TriggerCondition>();
            for (int i = 0; i < MaxConditions; i++)
            {
                Conditions.Add(new TriggerCondition());
            }
        }

        /// <summary>
        /// ms between the trigger event and the start (or end) of the recording.
        /// </summary>
        public double Delay { get; set; }

        /// <summary>
        /// ms a condition must hold before it counts.
        /// </summary>
        public double Filter { get; set; }

        /// <summary>
        /// MaxConditions slots.
        /// </summary>
        public List<TriggerCondition> Conditions { get; private set; }

        /// <summary>
        /// The set conditions, in order.
        /// </summary>
        public List<TriggerParameterInfo> SetConditions
        {
            get
            {
                List<TriggerParameterInfo> list = new List<TriggerParameterInfo>();
                foreach (TriggerCondition condition in Conditions)
                {
                    if (condition.IsSet)
                    {
                        list.Add(condition.TriggerParameter);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// The slot holding the parameter at path of the device, or null.
        /// </summary>
        public TriggerCondition Find(string path, string deviceName)
        {
            return Conditions.Find(c => c.IsSet && c.ParameterPath == path && c.ParameterDeviceName == deviceName);
        }

        /// <summary>
        /// Puts the condition in the first empty slot; false when the parameter is there already or no slot is free.
        /// </summary>
        public bool Add(TriggerParameterInfo parameter)
        {
            if (parameter == null || Find(parameter.Path, parameter.DeviceName) != null)
            {
                return false;
            }
            TriggerCondition free = Conditions.Find(c => !c.IsSet);
            if (free == null)
            {
                return false;
            }
            free.Set(parameter);
            UpdateLinks();
            return true;
        }

        /// <summary>
        /// Removes the parameter's condition and closes the gap; false when it is not there.
        /// </summary>
        public bool Remove(string path, string deviceName)
        {
            TriggerCondition slot = Find(path, deviceName);
            if (slot == null)
            {
                return false;
            }
            List<TriggerParameterInfo> rest = SetConditions;
            rest.Remove(slot.TriggerParameter);
            for (int i = 0; i < Conditions.Count; i++)
            {
                Conditions[i].Set(i < rest.Count ? rest[i] : null);
            }
            UpdateLinks();
            return true;
        }

        /// <summary>
        /// Puts newParameter in the slot of oldParameter; false when oldParameter is not there or newParameter is
        /// already another slot's.
        /// </summary>
        public bool Replace(TriggerParameterInfo oldParameter, TriggerParameterInfo newParameter)
        {
            if (oldParameter == null || newParameter == null)
            {
                return false;
            }
            TriggerCondition slot = Find(oldParameter.Path, oldParameter.DeviceName);
            TriggerCondition other = Find(newParameter.Path, newParameter.DeviceName);
            if (slot == null || (other != null && other != slot))
            {
                return false;
            }
            slot.Set(newParameter);
            UpdateLinks();
            return true;
        }

        /// <summary>
        /// Puts a condition into slot index (StartStop uses slot 0); null empties it.
        /// </summary>
        public void SetCondition(int index, TriggerParameterInfo parameter)
        {
            Conditions[index].Set(parameter);
            UpdateLinks();
        }

        /// <summary>
        /// Empties every slot.
        /// </summary>
        public void Clear()
        {
            foreach (TriggerCondition condition in Conditions)
            {
                condition.Set(null);
            }
        }

        private void UpdateLinks()
        {
            for (int i = 0; i < Conditions.Count; i++)
            {
                Conditions[i].Linked = Conditions[i].IsSet && i + 1 < Conditions.Count && Conditions[i + 1].IsSet;
            }
        }
    }

    /// <summary>
    /// The active trigger: its mode and its triggers ([0] Standard or Start, [1] Stop).
    /// </summary>
    public class TriggerSettings
    {
        public TriggerSettings()
        {
            TriggerList = new List<TriggerEntry> { new TriggerEntry(), new TriggerEntry() };
        }

        /// <summary>
        /// Single, Auto or StartStop; null while unset.
        /// </summary>
        public EnumDataObject Mode { get; set; }

        /// <summary>
        /// [0] the Standard (Single/Auto) or Start trigger, [1] the Stop trigger.
        /// </summary>
        public List<TriggerEntry> TriggerList { get; private set; }

        public bool IsStartStop
        {
            get { return Mode != null && Mode.Id == "StartStop"; }
        }

        /// <summary>
        /// The trigger of a list: Standard and Start are [0], Stop is [1].
        /// </summary>
        public TriggerEntry Get(TriggersList list)
        {
            return list == TriggersList.Stop ? TriggerList[1] : TriggerList[0];
        }
    }

    /// <summary>
    /// The sampling of the scope.
    /// </summary>
    public class Sampling
    {
        /// <summary>
        /// ms; -1 = no fixed duration (run until Stop).
        /// </summary>
        public double Duration { get; set; }

        /// <summary>
        /// ms per sample.
        /// </summary>
        public double Rate { get; set; }

        /// <summary>
        /// Label of the chosen preset, or null.
        /// </summary>
        public string PresetRate { get; set; }
    }
}
