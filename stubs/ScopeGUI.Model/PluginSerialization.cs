// Stand-in for the ScopeGUI library (services): reading and writing trace files (export, import, save all,
// persistence) and scope configuration files (save and open configuration).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using ParametersManager.Valorizations.Parameters;
using ScopeGUI.Architecture.ScopeModel;
using ScopeGUI.ScopeData;

namespace ScopeGUI.Services.PluginSerialization
{
    /// <summary>
    /// Trace files: a header line, then one "Trace" line per trace followed by its "Setting" and "Point" lines, fields
    /// separated by ';' (text escaped with \s for ';', \n, \r and \\).
    /// </summary>
    public static class TraceFile
    {
        /// <summary>
        /// First line of a trace file.
        /// </summary>
        public const string Header = "# ScopePanel traces;1";

        /// <summary>
        /// Writes the traces that hold data; returns how many were written.
        /// </summary>
        public static int Write(string path, IEnumerable<TraceData> traces)
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine(Header);
            int count = 0;
            foreach (TraceData trace in traces)
            {
                if (trace == null || trace.Data.Count == 0)
                {
                    continue;
                }
                count++;
                text.AppendLine(Join("Trace", trace.Name, trace.ParameterId, trace.ParameterPath, trace.DeviceName,
                    trace.AxisLabelX, trace.AxisLabelY, trace.Comments));
                for (int i = 0; i < trace.ParametersSettingsPathsList.Count; i++)
                {
                    string value = i < trace.ParametersSettingsValuesList.Count ? trace.ParametersSettingsValuesList[i] : string.Empty;
                    text.AppendLine(Join("Setting", trace.ParametersSettingsPathsList[i], value));
                }
                List<double> xs = new List<double>(trace.Data.Keys);
                xs.Sort();
                foreach (double x in xs)
                {
                    text.AppendLine(Join("Point", x.ToString("R", CultureInfo.InvariantCulture), trace.Data[x].ToString("R", CultureInfo.InvariantCulture)));
                }
            }
            File.WriteAllText(path, text.ToString(), Encoding.UTF8);
            return count;
        }

        /// <summary>
        /// Reads the traces of a trace file (new Ids, Type Extern); throws InvalidDataException when the file is not one.
        /// </summary>
        public static List<TraceData> Read(string path)
        {
            string[] lines = File.ReadAllLines(path, Encoding.UTF8);
            if (lines.Length == 0 || lines[0].Trim() != Header)
            {
                throw new InvalidDataException("'" + path + "' is not a trace file.");
            }
            List<TraceData> traces = new List<TraceData>();
            TraceData current = null;
            List<string> settingPaths = new List<string>();
            List<string> settingValues = new List<string>();
            for (int n = 1; n < lines.Length; n++)
            {
                if (lines[n].Trim().Length == 0)
                {
                    continue;
                }
                string[] fields = Split(lines[n]);
                switch (fields[0])
                {
                    case "Trace":
                        Expect(fields, 8, n);
                        Close(current, settingPaths, settingValues);
                        current = new TraceData(fields[1], TraceType.Extern);
                        current.ParameterId = fields[2];
                        current.ParameterPath = fields[3];
                        current.DeviceName = fields[4];
                        current.AxisLabelX = fields[5];
                        current.AxisLabelY = fields[6];
                        current.Comments = fields[7];
                        settingPaths = new List<string>();
                        settingValues = new List<string>();
                        traces.Add(current);
                        break;
                    case "Setting":
                        Expect(fields, 3, n);
                        if (current == null)
                        {
                            throw new InvalidDataException("Line " + (n + 1) + ": setting before any trace.");
                        }
                        settingPaths.Add(fields[1]);
                        settingValues.Add(fields[2]);
                        break;
                    case "Point":
                        Expect(fields, 3, n);
                        double x;
                        double y;
                        if (current == null
                            || !double.TryParse(fields[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                            || !double.TryParse(fields[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                        {
                            throw new InvalidDataException("Line " + (n + 1) + ": invalid point.");
                        }
                        current.Data[x] = y;
                        break;
                    default:
                        throw new InvalidDataException("Line " + (n + 1) + ": unknown record '" + fields[0] + "'.");
                }
            }
            Close(current, settingPaths, settingValues);
            return traces;
        }

        private static void Close(TraceData trace, List<string> paths, List<string> values)
        {
            if (trace != null)
            {
                trace.SetSettingsValues(paths, values);
            }
        }

        private static void Expect(string[] fields, int count, int line)
        {
            if (fields.Length != count)
            {
                throw new InvalidDataException("Line " + (line + 1) + ": " + count + " fields expected.");
            }
        }

        private static string Join(params string[] fields)
        {
            string[] escaped = new string[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                escaped[i] = (fields[i] ?? string.Empty).Replace("\\", "\\\\").Replace(";", "\\s").Replace("\n", "\\n").Replace("\r", "\\r");
            }
            return string.Join(";", escaped);
        }

        private static string[] Split(string line)
        {
            string[] fields = line.Split(';');
            for (int i = 0; i < fields.Length; i++)
            {
                StringBuilder text = new StringBuilder();
                string field = fields[i];
                for (int c = 0; c < field.Length; c++)
                {
                    if (field[c] == '\\' && c + 1 < field.Length)
                    {
                        c++;
                        switch (field[c])
                        {
                            case 's':
                                text.Append(';');
                                break;
                            case 'n':
                                text.Append('\n');
                                break;
                            case 'r':
                                text.Append('\r');
                                break;
                            default:
                                text.Append(field[c]);
                                break;
                        }
                    }
                    else
                    {
                        text.Append(field[c]);
                    }
                }
                fields[i] = text.ToString();
            }
            return fields;
        }
    }

    /// <summary>
    /// Scope configuration files (XML): for both scopes the channels, sampling, triggers, settings and capture
    /// parameters, and the selected scope type.
    /// </summary>
    public static class ConfigFile
    {
        private const string RootName = "ScopeConfiguration";

        /// <summary>
        /// Writes the configuration to the file.
        /// </summary>
        public static void Save(string path, ScopeConfiguration configuration)
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement(RootName);
            document.AppendChild(root);
            root.SetAttribute("Version", "1");
            root.SetAttribute("Device", configuration.DeviceName);
            root.SetAttribute("SelectedScope", configuration.SelectedScopeType.ToString());
            XmlElement fft = document.CreateElement("Fft");
            root.AppendChild(fft);
            fft.SetAttribute("StartingPoint", configuration.FftSettings.StartingPoint.ToString(CultureInfo.InvariantCulture));
            fft.SetAttribute("NumberOfPoints", configuration.FftSettings.NumberOfPoints.ToString(CultureInfo.InvariantCulture));
            fft.SetAttribute("Mode", configuration.FftSettings.FftDisplayMode.ToString());
            foreach (ScopeType type in new[] { ScopeType.SlowScope, ScopeType.FastScope })
            {
                root.AppendChild(SaveScope(document, configuration.GetScope(type)));
            }
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter writer = XmlWriter.Create(path, settings))
            {
                document.Save(writer);
            }
        }

        /// <summary>
        /// Loads the file into the configuration (both scopes, then the selected type) and raises its
        /// ConfigurationLoaded. Throws InvalidScopeConfigFileException for a file that is not a scope configuration or
        /// is damaged, DeviceMismatchException for a file of another device (other name or unknown parameters); the
        /// configuration is unchanged then.
        /// </summary>
        public static void Load(string path, ScopeConfiguration configuration)
        {
            XmlDocument document = new XmlDocument();
            try
            {
                document.Load(path);
            }
            catch (XmlException e)
            {
                throw new InvalidScopeConfigFileException("'" + path + "' is not a scope configuration.", e);
            }
            XmlElement root = document.DocumentElement;
            if (root == null || root.Name != RootName)
            {
                throw new InvalidScopeConfigFileException("'" + path + "' is not a scope configuration.", null);
            }
            if (root.GetAttribute("Device") != configuration.DeviceName)
            {
                throw new DeviceMismatchException("'" + path + "' is a configuration of " + root.GetAttribute("Device") + ".");
            }

            Dictionary<ScopeType, ScopeModel> loaded = new Dictionary<ScopeType, ScopeModel>();
            ScopeType selected;
            FftSettings fft = null;
            try
            {
                selected = ParseEnum<ScopeType>(root.GetAttribute("SelectedScope"));
                XmlElement fftElement = root.SelectSingleNode("Fft") as XmlElement;
                if (fftElement != null)
                {
                    fft = new FftSettings(int.Parse(fftElement.GetAttribute("StartingPoint"), CultureInfo.InvariantCulture),
                        int.Parse(fftElement.GetAttribute("NumberOfPoints"), CultureInfo.InvariantCulture),
                        ParseEnum<FftDisplayMode>(fftElement.GetAttribute("Mode")));
                }
                foreach (XmlElement scopeElement in root.SelectNodes("Scope"))
                {
                    ScopeType type = ParseEnum<ScopeType>(scopeElement.GetAttribute("Type"));
                    ScopeModel scope = new ScopeModel(type, configuration.Capabilities);
                    LoadScope(scopeElement, scope, configuration);
                    loaded[type] = scope;
                }
            }
            catch (DeviceMismatchException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new InvalidScopeConfigFileException("'" + path + "' is damaged: " + e.Message, e);
            }

            foreach (KeyValuePair<ScopeType, ScopeModel> pair in loaded)
            {
                Copy(pair.Value, configuration.GetScope(pair.Key), configuration);
            }
            if (fft != null)
            {
                configuration.FftSettings.StartingPoint = fft.StartingPoint;
                configuration.FftSettings.NumberOfPoints = fft.NumberOfPoints;
                configuration.FftSettings.FftDisplayMode = fft.FftDisplayMode;
            }
            if (selected == ScopeType.SlowScope || selected == ScopeType.FastScope)
            {
                configuration.SelectedScopeType = selected;
            }
            configuration.OnConfigurationLoaded();
        }

        private static XmlElement SaveScope(XmlDocument document, ScopeModel scope)
        {
            XmlElement element = document.CreateElement("Scope");
            element.SetAttribute("Type", scope.Type.ToString());

            XmlElement sampling = Add(element, "Sampling");
            sampling.SetAttribute("Rate", Number(scope.Sampling.Rate));
            sampling.SetAttribute("Duration", Number(scope.Sampling.Duration));
            sampling.SetAttribute("Preset", scope.Sampling.PresetRate ?? string.Empty);

            XmlElement channels = Add(element, "Channels");
            foreach (ChannelInfo channel in scope.Channels)
            {
                if (channel.ChannelParamInfo == null)
                {
                    continue;
                }
                XmlElement item = Add(channels, "Channel");
                item.SetAttribute("Path", channel.ChannelParamInfo.Path);
                item.SetAttribute("Color", channel.ChannelParamInfo.ChannelColor.IsEmpty ? string.Empty
                    : channel.ChannelParamInfo.ChannelColor.ToArgb().ToString(CultureInfo.InvariantCulture));
                item.SetAttribute("Enabled", channel.ChannelParamInfo.ChannelEnabled.ToString());
            }

            TriggerData triggers = scope.Triggers;
            XmlElement triggersElement = Add(element, "Triggers");
            triggersElement.SetAttribute("View", triggers.SelectedDisplay.ToString());
            triggersElement.SetAttribute("Mode", triggers.ActiveTrigger.Mode == null ? string.Empty : triggers.ActiveTrigger.Mode.Id);
            foreach (TriggerEntry entry in triggers.ActiveTrigger.TriggerList)
            {
                XmlElement entryElement = Add(triggersElement, "Trigger");
                entryElement.SetAttribute("Delay", Number(entry.Delay));
                entryElement.SetAttribute("Filter", Number(entry.Filter));
                for (int i = 0; i < entry.Conditions.Count; i++)
                {
                    TriggerParameterInfo condition = entry.Conditions[i].TriggerParameter;
                    if (condition == null)
                    {
                        continue;
                    }
                    XmlElement item = Add(entryElement, "Condition");
                    item.SetAttribute("Slot", i.ToString(CultureInfo.InvariantCulture));
                    item.SetAttribute("Path", condition.Path);
                    item.SetAttribute("Type", condition.Type == null ? string.Empty : condition.Type.Id);
                    item.SetAttribute("Link", condition.ConditionLinkWithNext == null ? string.Empty : condition.ConditionLinkWithNext.Id);
                    item.SetAttribute("Enabled", condition.Enabled.ToString());
                    item.SetAttribute("Low", condition.LowLevel ?? string.Empty);
                    item.SetAttribute("High", condition.HighLevel ?? string.Empty);
                    item.SetAttribute("Delay", Number(condition.Delay));
                    item.SetAttribute("Filter", Number(condition.Filter));
                }
            }

            XmlElement settings = Add(element, "Settings");
            foreach (SettingParameterInfo parameter in scope.SettingsData.ParameterList)
            {
                Add(settings, "Parameter").SetAttribute("Path", parameter.Path);
            }
            XmlElement capture = Add(element, "Capture");
            foreach (CaptureDataParameterInfo parameter in scope.Capture.ParametersList)
            {
                Add(capture, "Parameter").SetAttribute("Path", parameter.Path);
            }
            return element;
        }

        private static void LoadScope(XmlElement element, ScopeModel scope, ScopeConfiguration configuration)
        {
            string device = configuration.DeviceName;
            XmlElement sampling = Single(element, "Sampling");
            scope.Sampling.Rate = ParseNumber(sampling.GetAttribute("Rate"));
            scope.Sampling.Duration = ParseNumber(sampling.GetAttribute("Duration"));
            string preset = sampling.GetAttribute("Preset");
            scope.Sampling.PresetRate = preset.Length == 0 ? null : preset;

            foreach (XmlElement item in Single(element, "Channels").SelectNodes("Channel"))
            {
                ChannelParameterInfo channel = new ChannelParameterInfo(Parameter(configuration, item), device);
                string color = item.GetAttribute("Color");
                channel.ChannelColor = color.Length == 0 ? Color.Empty : Color.FromArgb(int.Parse(color, CultureInfo.InvariantCulture));
                channel.ChannelEnabled = bool.Parse(item.GetAttribute("Enabled"));
                scope.AddChannel(channel);
            }

            TriggerData triggers = scope.Triggers;
            XmlElement triggersElement = Single(element, "Triggers");
            triggers.SelectedDisplay = ParseEnum<TriggerType>(triggersElement.GetAttribute("View"));
            triggers.ActiveTrigger.Mode = TriggerData.FindById(triggers.SupportedModes, triggersElement.GetAttribute("Mode"));
            XmlNodeList entries = triggersElement.SelectNodes("Trigger");
            for (int e = 0; e < entries.Count && e < triggers.ActiveTrigger.TriggerList.Count; e++)
            {
                XmlElement entryElement = (XmlElement)entries[e];
                TriggerEntry entry = triggers.ActiveTrigger.TriggerList[e];
                entry.Delay = ParseNumber(entryElement.GetAttribute("Delay"));
                entry.Filter = ParseNumber(entryElement.GetAttribute("Filter"));
                foreach (XmlElement item in entryElement.SelectNodes("Condition"))
                {
                    TriggerParameterInfo condition = new TriggerParameterInfo(Parameter(configuration, item), device);
                    condition.Type = TriggerData.FindById(triggers.SupportedTypes, item.GetAttribute("Type"));
                    condition.ConditionLinkWithNext = TriggerData.FindById(triggers.SupportedTriggerConditions, item.GetAttribute("Link"));
                    condition.Enabled = bool.Parse(item.GetAttribute("Enabled"));
                    condition.LowLevel = EmptyToNull(item.GetAttribute("Low"));
                    condition.HighLevel = EmptyToNull(item.GetAttribute("High"));
                    condition.Delay = ParseNumber(item.GetAttribute("Delay"));
                    condition.Filter = ParseNumber(item.GetAttribute("Filter"));
                    entry.SetCondition(int.Parse(item.GetAttribute("Slot"), CultureInfo.InvariantCulture), condition);
                }
            }

            foreach (XmlElement item in Single(element, "Settings").SelectNodes("Parameter"))
            {
                scope.SettingsData.Add(new SettingParameterInfo(Parameter(configuration, item), device));
            }
            foreach (XmlElement item in Single(element, "Capture").SelectNodes("Parameter"))
            {
                scope.Capture.Add(new CaptureDataParameterInfo(Parameter(configuration, item), device));
            }
        }

        /// <summary>
        /// Puts what was loaded into the configuration's scope (keeping its objects, so subscriptions stay).
        /// </summary>
        private static void Copy(ScopeModel from, ScopeModel to, ScopeConfiguration configuration)
        {
            to.Reset(configuration.Capabilities);
            to.Sampling.Rate = from.Sampling.Rate;
            to.Sampling.Duration = from.Sampling.Duration;
            to.Sampling.PresetRate = from.Sampling.PresetRate;
            foreach (ChannelInfo channel in from.Channels)
            {
                to.AddChannel(channel.ChannelParamInfo);
            }
            to.Triggers.SelectedDisplay = from.Triggers.SelectedDisplay;
            to.Triggers.ActiveTrigger.Mode = from.Triggers.ActiveTrigger.Mode;
            for (int e = 0; e < to.Triggers.ActiveTrigger.TriggerList.Count; e++)
            {
                TriggerEntry source = from.Triggers.ActiveTrigger.TriggerList[e];
                TriggerEntry target = to.Triggers.ActiveTrigger.TriggerList[e];
                target.Delay = source.Delay;
                target.Filter = source.Filter;
                for (int i = 0; i < source.Conditions.Count; i++)
                {
                    target.SetCondition(i, source.Conditions[i].TriggerParameter);
                }
            }
            foreach (SettingParameterInfo parameter in from.SettingsData.ParameterList)
            {
                to.SettingsData.Add(parameter);
            }
            foreach (CaptureDataParameterInfo parameter in from.Capture.ParametersList)
            {
                to.Capture.Add(parameter);
            }
        }

        private static IParameter Parameter(ScopeConfiguration configuration, XmlElement item)
        {
            string path = item.GetAttribute("Path");
            IParameter parameter = configuration.Drive.GetParameter(path);
            if (parameter == null)
            {
                throw new DeviceMismatchException("The device has no parameter '" + path + "'.");
            }
            return parameter;
        }

        private static XmlElement Add(XmlElement parent, string name)
        {
            XmlElement child = parent.OwnerDocument.CreateElement(name);
            parent.AppendChild(child);
            return child;
        }

        private static XmlElement Single(XmlElement parent, string name)
        {
            XmlElement child = parent.SelectSingleNode(name) as XmlElement;
            if (child == null)
            {
                throw new FormatException("<" + name + "> is missing.");
            }
            return child;
        }

        private static string Number(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private static double ParseNumber(string text)
        {
            return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static T ParseEnum<T>(string text)
        {
            return (T)Enum.Parse(typeof(T), text);
        }

        private static string EmptyToNull(string text)
        {
            return string.IsNullOrEmpty(text) ? null : text;
        }
    }
}
