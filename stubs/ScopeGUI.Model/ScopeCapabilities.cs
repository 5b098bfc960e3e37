// Stand-in for the ScopeGUI library (scope model): what the device's scope supports — the scope types, the limits
// and the tables of rates, durations, presets, trigger modes, types, links, views, delays and filters.
using System.Collections.Generic;
using ScopeGUI.Architecture.ScopeModel;

namespace ScopeGUI.Architecture
{
    /// <summary>
    /// The capabilities of the device's scope and its choice tables (values in ms; -1 = no fixed duration).
    /// </summary>
    public class ScopeCapabilities
    {
        /// <summary>
        /// Most samples a trace of fixed duration holds; the allowed rate/duration pairs (Rdc) keep within it.
        /// </summary>
        public const int MaxSamplesPerTrace = 1000;

        public ScopeCapabilities()
        {
            SlowScopeSupported = true;
            FastScopeSupported = true;
            CaptureSupported = true;
            ForceTriggerSupported = true;
            SupportedRemainingRecordingTime = true;
            TraceDataPersistenceSupported = true;
            MultiTriggerSupported = true;
            MaxChannels = 8;
            MaxSettings = 16;
            MaxCaptures = 8;
        }

        public bool SlowScopeSupported { get; set; }

        public bool FastScopeSupported { get; set; }

        public bool CaptureSupported { get; set; }

        public bool ForceTriggerSupported { get; set; }

        /// <summary>
        /// Whether the acquisition reports the remaining time of a timed run.
        /// </summary>
        public bool SupportedRemainingRecordingTime { get; set; }

        public bool TraceDataPersistenceSupported { get; set; }

        public bool MultiTriggerSupported { get; set; }

        public int MaxChannels { get; set; }

        public int MaxSettings { get; set; }

        public int MaxCaptures { get; set; }

        /// <summary>
        /// ms per sample: the fast scope 1 to 20 ms, the slow scope 10 to 100 ms.
        /// </summary>
        public List<RateDuration> GetRates(ScopeType type)
        {
            double[] values = type == ScopeType.FastScope ? new double[] { 1, 2, 5, 10, 20 } : new double[] { 10, 20, 50, 100 };
            List<RateDuration> list = new List<RateDuration>();
            foreach (double value in values)
            {
                list.Add(new RateDuration(value + " ms", value));
            }
            return list;
        }

        /// <summary>
        /// Durations in ms: the fast scope 1 to 10 s, the slow scope "Continuous" (-1) and 10 to 60 s.
        /// </summary>
        public List<RateDuration> GetDurations(ScopeType type)
        {
            List<RateDuration> list = new List<RateDuration>();
            double[] seconds;
            if (type == ScopeType.FastScope)
            {
                seconds = new double[] { 1, 2, 5, 10 };
            }
            else
            {
                list.Add(new RateDuration("Continuous", -1));
                seconds = new double[] { 10, 30, 60 };
            }
            foreach (double value in seconds)
            {
                list.Add(new RateDuration(value + " s", value * 1000));
            }
            return list;
        }

        /// <summary>
        /// Named rate/duration pairs and the user-defined entry.
        /// </summary>
        public List<Preset> GetPresets(ScopeType type)
        {
            List<Preset> list = new List<Preset>();
            if (type == ScopeType.FastScope)
            {
                list.Add(new Preset("Fast (1 ms, 1 s)", 1, 1000, false));
                list.Add(new Preset("Medium (5 ms, 5 s)", 5, 5000, false));
                list.Add(new Preset("Slow (10 ms, 10 s)", 10, 10000, false));
            }
            else
            {
                list.Add(new Preset("Fast (10 ms, 10 s)", 10, 10000, false));
                list.Add(new Preset("Medium (50 ms, 30 s)", 50, 30000, false));
                list.Add(new Preset("Slow (100 ms, 60 s)", 100, 60000, false));
            }
            list.Add(new Preset(UserPresetLabel, 0, 0, true));
            return list;
        }

        /// <summary>
        /// Label of the user-defined preset.
        /// </summary>
        public const string UserPresetLabel = "User defined";

        /// <summary>
        /// The allowed rate/duration pairs (at most MaxSamplesPerTrace samples), by rate and then longest duration first.
        /// </summary>
        public List<Rdc> GetRdc(ScopeType type)
        {
            List<Rdc> list = new List<Rdc>();
            List<RateDuration> durations = GetDurations(type);
            durations.Reverse();
            foreach (RateDuration rate in GetRates(type))
            {
                foreach (RateDuration duration in durations)
                {
                    if (duration.Value > 0 && duration.Value / rate.Value <= MaxSamplesPerTrace)
                    {
                        list.Add(new Rdc(rate.Value, duration.Value));
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// The sampling a new scope starts with: the fast scope 1 ms for 1 s, the slow scope 10 ms continuous.
        /// </summary>
        public Sampling GetDefaultSampling(ScopeType type)
        {
            if (type == ScopeType.FastScope)
            {
                return new Sampling { Rate = 1, Duration = 1000, PresetRate = "Fast (1 ms, 1 s)" };
            }
            return new Sampling { Rate = 10, Duration = -1, PresetRate = UserPresetLabel };
        }

        /// <summary>
        /// Trigger delays in ms.
        /// </summary>
        public List<RateDuration> GetDelays()
        {
            return MsList(new double[] { 0, 10, 50, 100, 500, 1000 });
        }

        /// <summary>
        /// Trigger filters in ms.
        /// </summary>
        public List<RateDuration> GetFilters()
        {
            return MsList(new double[] { 0, 1, 5, 10, 50, 100 });
        }

        /// <summary>
        /// Single, Auto, StartStop.
        /// </summary>
        public List<EnumDataObject> GetModes()
        {
            return new List<EnumDataObject>
            {
                new EnumDataObject("Single", "Single"),
                new EnumDataObject("Auto", "Auto"),
                new EnumDataObject("StartStop", "Start/Stop")
            };
        }

        /// <summary>
        /// The condition types.
        /// </summary>
        public List<EnumDataObject> GetTypes()
        {
            return new List<EnumDataObject>
            {
                new EnumDataObject("GrowingEdge", "Rising edge"),
                new EnumDataObject("FallingEdge", "Falling edge"),
                new EnumDataObject("FallingGrowingEdge", "Either edge"),
                new EnumDataObject("WindowsIn", "Inside window"),
                new EnumDataObject("WindowsOut", "Outside window"),
                new EnumDataObject("BinaryAnd", "All bits match"),
                new EnumDataObject("BinaryOr", "Any bit matches")
            };
        }

        /// <summary>
        /// The links between conditions: And, Or.
        /// </summary>
        public List<EnumDataObject> GetLinks()
        {
            return new List<EnumDataObject>
            {
                new EnumDataObject("And", "And"),
                new EnumDataObject("Or", "Or")
            };
        }

        /// <summary>
        /// The trigger views, Ids the TriggerType names Standard and Expert.
        /// </summary>
        public List<EnumDataObject> GetViews()
        {
            return new List<EnumDataObject>
            {
                new EnumDataObject(TriggerType.Standard.ToString(), "Standard"),
                new EnumDataObject(TriggerType.Expert.ToString(), "Expert")
            };
        }

        private static List<RateDuration> MsList(double[] values)
        {
            List<RateDuration> list = new List<RateDuration>();
            foreach (double value in values)
            {
                list.Add(new RateDuration(value + " ms", value));
            }
            return list;
        }
    }
}
