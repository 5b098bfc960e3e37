// Stand-in for the ScopeGUI library (scope model): the parameter infos the widgets show in their rows and the
// parameter dialog keeps in the Tag of its tree leaves, one kind per widget.
using System;
using System.Drawing;
using ParametersManager.Descriptors.DataTypes;
using ParametersManager.Valorizations.Parameters;
using ScopeGUI.Architecture.ScopeModel;

namespace ScopeGUI
{
    /// <summary>
    /// A device parameter chosen for the scope. Identity: Id (the parameter name) and DeviceName; Path is the drive path.
    /// </summary>
    public class ParameterInfo
    {
        /// <summary>
        /// Builds the info of a drive parameter of the named device.
        /// </summary>
        public ParameterInfo(IParameter parameter, string deviceName)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }
            Parameter = parameter;
            DeviceName = deviceName ?? string.Empty;
        }

        /// <summary>
        /// The drive parameter.
        /// </summary>
        public IParameter Parameter { get; private set; }

        /// <summary>
        /// The parameter name.
        /// </summary>
        public string Id
        {
            get { return Parameter.Name; }
        }

        /// <summary>
        /// The drive path, "Group/Name".
        /// </summary>
        public string Path
        {
            get { return Parameter.Path; }
        }

        public string DeviceName { get; private set; }

        /// <summary>
        /// Caption 0 is the parameter name, caption 1 its unit (empty when it has none).
        /// </summary>
        public string ParameterCaption(int index)
        {
            switch (index)
            {
                case 0:
                    return Parameter.Name;
                case 1:
                    return Parameter.Unit ?? string.Empty;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Description, path and device of the parameter, one per line.
        /// </summary>
        public string GetTooltip()
        {
            string text = string.IsNullOrEmpty(Parameter.Description) ? Parameter.Name : Parameter.Description;
            return text + Environment.NewLine + Path + " (" + DeviceName + ")";
        }

        /// <summary>
        /// True when the other info names the same parameter (Id and DeviceName).
        /// </summary>
        public bool IsSameParameter(ParameterInfo other)
        {
            return other != null && other.Id == Id && other.DeviceName == DeviceName;
        }

        /// <summary>
        /// True when this info is the parameter at path of the device.
        /// </summary>
        public bool Is(string path, string deviceName)
        {
            return Path == path && DeviceName == deviceName;
        }

        public override string ToString()
        {
            return Id;
        }
    }

    /// <summary>
    /// The signal of a channel: its parameter, colour and whether it is shown.
    /// </summary>
    public class ChannelParameterInfo : ParameterInfo
    {
        private string lastUnit;

        public ChannelParameterInfo(IParameter parameter, string deviceName)
            : base(parameter, deviceName)
        {
            ChannelEnabled = true;
            ChannelColor = Color.Empty;
            lastUnit = parameter.Unit ?? string.Empty;
        }

        /// <summary>
        /// The channel colour; Color.Empty while none is assigned.
        /// </summary>
        public Color ChannelColor { get; set; }

        /// <summary>
        /// Whether the channel is recorded and shown.
        /// </summary>
        public bool ChannelEnabled { get; set; }

        /// <summary>
        /// Raised by CheckUnit when the parameter's unit changed.
        /// </summary>
        public event EventHandler<UnitChangedEventArgs> UnitChanged;

        /// <summary>
        /// Compares the parameter's unit with the last one seen and raises UnitChanged when it differs.
        /// </summary>
        public void CheckUnit()
        {
            string unit = Parameter.Unit ?? string.Empty;
            if (unit == lastUnit)
            {
                return;
            }
            lastUnit = unit;
            EventHandler<UnitChangedEventArgs> handler = UnitChanged;
            if (handler != null)
            {
                handler(this, new UnitChangedEventArgs(DeviceName, Path, unit));
            }
        }
    }

    /// <summary>
    /// A trigger condition on a parameter: type, levels, link to the next condition, delay and filter.
    /// </summary>
    public class TriggerParameterInfo : ParameterInfo
    {
        public TriggerParameterInfo(IParameter parameter, string deviceName)
            : base(parameter, deviceName)
        {
            Enabled = true;
        }

        /// <summary>
        /// GrowingEdge, FallingEdge, FallingGrowingEdge, WindowsIn, WindowsOut, BinaryAnd or BinaryOr; null while unset.
        /// </summary>
        public EnumDataObject Type { get; set; }

        /// <summary>
        /// And or Or: how this condition combines with the next one.
        /// </summary>
        public EnumDataObject ConditionLinkWithNext { get; set; }

        public bool Enabled { get; set; }

        public IDataType DataType
        {
            get { return Parameter.DataType; }
        }

        /// <summary>
        /// Delay in ms.
        /// </summary>
        public double Delay { get; set; }

        /// <summary>
        /// Filter in ms: how long the condition must hold.
        /// </summary>
        public double Filter { get; set; }

        /// <summary>
        /// Raw low level; the mask for the binary types.
        /// </summary>
        public string LowLevel { get; set; }

        /// <summary>
        /// Raw high level (the level of the edge types); the value for the binary types.
        /// </summary>
        public string HighLevel { get; set; }

        /// <summary>
        /// Caption 0.
        /// </summary>
        public string ParameterCaption()
        {
            return ParameterCaption(0);
        }

        /// <summary>
        /// Copies type, link, enable, delay, filter and levels from another condition.
        /// </summary>
        public void CopySettingsFrom(TriggerParameterInfo other)
        {
            if (other == null || other == this)
            {
                return;
            }
            Type = other.Type;
            ConditionLinkWithNext = other.ConditionLinkWithNext;
            Enabled = other.Enabled;
            Delay = other.Delay;
            Filter = other.Filter;
            LowLevel = other.LowLevel;
            HighLevel = other.HighLevel;
        }
    }

    /// <summary>
    /// A parameter of the Settings widget, whose value is stored with each trace.
    /// </summary>
    public class SettingParameterInfo : ParameterInfo
    {
        public SettingParameterInfo(IParameter parameter, string deviceName)
            : base(parameter, deviceName)
        {
        }

        /// <summary>
        /// Same as GetTooltip().
        /// </summary>
        public string Tooltip
        {
            get { return GetTooltip(); }
        }
    }

    /// <summary>
    /// A parameter of the Capture Data widget.
    /// </summary>
    public class CaptureDataParameterInfo : ParameterInfo
    {
        public CaptureDataParameterInfo(IParameter parameter, string deviceName)
            : base(parameter, deviceName)
        {
        }

        /// <summary>
        /// The parameter's description (empty when none).
        /// </summary>
        public string LongLabel
        {
            get { return Parameter.Description ?? string.Empty; }
        }
    }

    /// <summary>
    /// The unit of a channel parameter changed.
    /// </summary>
    public class UnitChangedEventArgs : EventArgs
    {
        public UnitChangedEventArgs(string deviceName, string path, string unit)
        {
            DeviceName = deviceName;
            Path = path;
            Unit = unit;
        }

        public string DeviceName { get; private set; }

        public string Path { get; private set; }

        public string Unit { get; private set; }
    }
}
