// Stand-in for the ScopeGUI library (scope model): the data of the Settings, Capture Data and Triggers widgets —
// what the widgets put in the model and get back from it.
using System;
using System.Collections.Generic;
using ParametersManager.Valorizations.Attributes;
using ScopeGUI.Architecture.Commands;
using ScopeGUI.Architecture.ScopeModel;
using ScopeGUI.Services;

namespace ScopeGUI.ScopeData
{
    /// <summary>
    /// The settings parameters (ActiveScope.SettingsData): their list, their values now and the values last stored.
    /// </summary>
    public class SettingsData
    {
        public SettingsData(int maxParameters)
        {
            ScopeMaxParameters = maxParameters;
            ParameterList = new List<SettingParameterInfo>();
            ParameterValues = new List<string>();
        }

        /// <summary>
        /// How many rows the widget allows.
        /// </summary>
        public int ScopeMaxParameters { get; private set; }

        public List<SettingParameterInfo> ParameterList { get; private set; }

        /// <summary>
        /// The raw values read by the last UpdateParameterSettingsModel, index-aligned with ParameterList.
        /// </summary>
        public List<string> ParameterValues { get; private set; }

        /// <summary>
        /// The paths of ParameterList.
        /// </summary>
        public List<string> ParameterPaths
        {
            get { return ParameterList.ConvertAll(p => p.Path); }
        }

        /// <summary>
        /// The parameter's raw value now, read from the drive.
        /// </summary>
        public string ParameterValue(SettingParameterInfo parameter)
        {
            IAttribute attribute = parameter.Parameter.GetAttribute(DeviceScopeAttributeMapping.EditingAttribute);
            return attribute == null ? string.Empty : attribute.AsString();
        }

        /// <summary>
        /// Reads the raw value of every settings parameter into ParameterValues.
        /// </summary>
        public void UpdateParameterSettingsModel()
        {
            List<string> values = new List<string>();
            foreach (SettingParameterInfo parameter in ParameterList)
            {
                values.Add(ParameterValue(parameter));
            }
            ParameterValues = values;
        }

        public SettingParameterInfo Find(string path, string deviceName)
        {
            return ParameterListCommands.Find(ParameterList, path, deviceName);
        }

        /// <summary>
        /// False when the parameter is there already or the list is full.
        /// </summary>
        public bool Add(SettingParameterInfo parameter)
        {
            return ParameterListCommands.Add(ParameterList, parameter, ScopeMaxParameters);
        }

        public bool Remove(string path, string deviceName)
        {
            return ParameterListCommands.Remove(ParameterList, path, deviceName);
        }

        /// <summary>
        /// The same parameter twice commits a changed value (true).
        /// </summary>
        public bool Replace(SettingParameterInfo oldParameter, SettingParameterInfo newParameter)
        {
            return ParameterListCommands.Replace(ParameterList, oldParameter, newParameter);
        }

        public void Clear()
        {
            ParameterList.Clear();
            ParameterValues = new List<string>();
        }
    }

    /// <summary>
    /// The capture parameters (ActiveScope.Capture) and the value last reported for each.
    /// </summary>
    public class CaptureData
    {
        public CaptureData(int maxParameters, bool supported)
        {
            ScopeMaxParameters = maxParameters;
            CaptureDataSupported = supported;
            ParametersList = new List<CaptureDataParameterInfo>();
            ParametersValues = new List<string>();
        }

        public int ScopeMaxParameters { get; private set; }

        public bool CaptureDataSupported { get; private set; }

        public List<CaptureDataParameterInfo> ParametersList { get; private set; }

        /// <summary>
        /// The shown text of the value last reported (empty until one is), index-aligned with ParametersList.
        /// </summary>
        public List<string> ParametersValues { get; private set; }

        /// <summary>
        /// Raised when a capture parameter got a new value: written to the drive (on the thread that wrote it), or captured
        /// when a run triggered (on the thread that started the run).
        /// </summary>
        public event EventHandler<CaptureDataValueChangeEventArgs> CaptureDataValueChanged;

        public CaptureDataParameterInfo Find(string path, string deviceName)
        {
            return ParameterListCommands.Find(ParametersList, path, deviceName);
        }

        /// <summary>
        /// False when the parameter is there already or the list is full.
        /// </summary>
        public bool Add(CaptureDataParameterInfo parameter)
        {
            if (!ParameterListCommands.Add(ParametersList, parameter, ScopeMaxParameters))
            {
                return false;
            }
            ParametersValues.Add(string.Empty);
            return true;
        }

        public bool Remove(string path, string deviceName)
        {
            int index = ParameterListCommands.IndexOf(ParametersList, path, deviceName);
            if (index < 0)
            {
                return false;
            }
            ParametersList.RemoveAt(index);
            ParametersValues.RemoveAt(index);
            return true;
        }

        /// <summary>
        /// Puts newParameter in the place of oldParameter; a new parameter starts with no value.
        /// </summary>
        public bool Replace(CaptureDataParameterInfo oldParameter, CaptureDataParameterInfo newParameter)
        {
            if (!ParameterListCommands.Replace(ParametersList, oldParameter, newParameter))
            {
                return false;
            }
            if (!oldParameter.Is(newParameter.Path, newParameter.DeviceName))
            {
                ParametersValues[ParametersList.IndexOf(newParameter)] = string.Empty;
            }
            return true;
        }

        public void Clear()
        {
            ParametersList.Clear();
            ParametersValues.Clear();
        }

        /// <summary>
        /// A value of the parameter at path was written to the drive or captured by a run: stores its shown text (text, or
        /// else that of its value now) and raises CaptureDataValueChanged. Does nothing for a parameter that is not captured.
        /// </summary>
        public void ReportValue(string path, string deviceName, string text = null)
        {
            int index = ParameterListCommands.IndexOf(ParametersList, path, deviceName);
            if (index < 0)
            {
                return;
            }
            text = text ?? ShownValue(ParametersList[index]);
            ParametersValues[index] = text;
            EventHandler<CaptureDataValueChangeEventArgs> handler = CaptureDataValueChanged;
            if (handler != null)
            {
                handler(this, new CaptureDataValueChangeEventArgs(path, deviceName, text));
            }
        }

        /// <summary>
        /// The shown text of the parameter's value now (empty when it has no display attribute).
        /// </summary>
        public static string ShownValue(CaptureDataParameterInfo parameter)
        {
            IExtendedAttribute display = parameter.Parameter.GetAttribute(DeviceScopeAttributeMapping.DisplayAttribute) as IExtendedAttribute;
            return display == null ? string.Empty : display.DisplayValue();
        }
    }

    /// <summary>
    /// The triggers of a scope (ActiveScope.Triggers): the device's trigger capabilities, the chosen view and the active trigger.
    /// </summary>
    public class TriggerData
    {
        public TriggerData()
        {
            SupportedDelays = new List<RateDuration>();
            SupportedFilters = new List<RateDuration>();
            SupportedModes = new List<EnumDataObject>();
            SupportedTypes = new List<EnumDataObject>();
            SupportedTriggerConditions = new List<EnumDataObject>();
            SelectedDisplay = TriggerType.Standard;
            ActiveTrigger = new TriggerSettings();
        }

        public List<RateDuration> SupportedDelays { get; set; }

        public List<RateDuration> SupportedFilters { get; set; }

        /// <summary>
        /// Up to TriggerEntry.MaxConditions conditions when true, else one.
        /// </summary>
        public bool MultiTriggerSupported { get; set; }

        public List<EnumDataObject> SupportedModes { get; set; }

        public List<EnumDataObject> SupportedTypes { get; set; }

        /// <summary>
        /// The links between conditions (And, Or).
        /// </summary>
        public List<EnumDataObject> SupportedTriggerConditions { get; set; }

        /// <summary>
        /// The trigger view (Standard or Expert).
        /// </summary>
        public TriggerType SelectedDisplay { get; set; }

        public TriggerSettings ActiveTrigger { get; private set; }

        /// <summary>
        /// The supported entry with that Id, or null.
        /// </summary>
        public static EnumDataObject FindById(IEnumerable<EnumDataObject> list, string id)
        {
            foreach (EnumDataObject item in list)
            {
                if (item.Id == id)
                {
                    return item;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// A capture parameter's new value.
    /// </summary>
    public class CaptureDataValueChangeEventArgs : EventArgs
    {
        public CaptureDataValueChangeEventArgs(string parameterPath, string deviceName, string captureValue)
        {
            ParameterPath = parameterPath;
            DeviceName = deviceName;
            CaptureValue = captureValue;
        }

        public string ParameterPath { get; private set; }

        public string DeviceName { get; private set; }

        /// <summary>
        /// The shown text of the value.
        /// </summary>
        public string CaptureValue { get; private set; }
    }
}
