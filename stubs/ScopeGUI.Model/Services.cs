// Stand-in for the ScopeGUI library (services): the service locator, the host dialogs, the parameter value
// conversions, the attribute names and the exceptions of the configuration files.
using System;
using System.Collections.Generic;
using ArchitectureLayer.Architecture;
using DD.FM;
using GUILibraryInterfaces.DialogBox;
using ParametersManager.Valorizations.Attributes;

namespace ScopeGUI.Services
{
    /// <summary>
    /// The scope services the brick created, found by type.
    /// </summary>
    public class ServiceManager
    {
        private readonly List<object> services = new List<object>();

        /// <summary>
        /// Registers a service; GetService returns the first registered one of a type.
        /// </summary>
        public void AddService(object service)
        {
            if (service == null)
            {
                throw new ArgumentNullException("service");
            }
            services.Add(service);
        }

        /// <summary>
        /// The first registered service that is a T; default(T) when there is none.
        /// </summary>
        public T GetService<T>()
        {
            foreach (object service in services)
            {
                if (service is T)
                {
                    return (T)service;
                }
            }
            return default(T);
        }
    }

    /// <summary>
    /// Shows the host's message boxes and named dialog panels.
    /// </summary>
    public static class DialogService
    {
        /// <summary>
        /// Shows a modal host message box with the lines; returns the button pressed (Yes, No or OK).
        /// </summary>
        public static MsgBt DisplayMessageDialogBox(MsgConf conf, IKernel kernel, List<string> lines)
        {
            return DialogHost.ShowMessage(conf, lines);
        }

        /// <summary>
        /// Opens the dialog panel registered in the kernel under the name with the user data and returns its Result
        /// (Result[0] is null on cancel, else { "OK", value } or { "Cancel" }); null when no panel has that name.
        /// </summary>
        public static object[] ShowDialog(string dialogName, IKernel kernel, params object[] userData)
        {
            if (kernel == null)
            {
                return null;
            }
            PSDialogBoxGeneric panel = kernel.CreateDialogPanel(dialogName);
            if (panel == null)
            {
                return null;
            }
            return DialogHost.ShowPanel(panel, userData);
        }
    }

    /// <summary>
    /// Names of the parameter attributes used to edit and to show a value.
    /// </summary>
    public class DeviceScopeAttributeMapping
    {
        /// <summary>
        /// "editing".
        /// </summary>
        public const string EditingAttribute = "editing";

        /// <summary>
        /// "display".
        /// </summary>
        public const string DisplayAttribute = "display";

        public string EditParamAttribName
        {
            get { return EditingAttribute; }
        }

        public string DisplayParamAttribName
        {
            get { return DisplayAttribute; }
        }
    }

    /// <summary>
    /// Reads and writes parameter values and converts them between raw, edit and display text, through the parameter
    /// manager's attribute (an IExtendedAttribute).
    /// </summary>
    public class ScopeParameterManagerService
    {
        public string GetRawValueFromDisplayModeValue(IAttribute attribute, string display)
        {
            return Extended(attribute).DisplayToRaw(display);
        }

        /// <summary>
        /// The edit text of a raw value (currentEdit is not needed).
        /// </summary>
        public string GetEditModeValueFromRawValue(IAttribute attribute, string currentEdit, string raw)
        {
            return Extended(attribute).RawToEdit(raw);
        }

        /// <summary>
        /// The shown text of a raw value (currentDisplay is not needed).
        /// </summary>
        public string GetDisplayModeValueFromRawValue(IAttribute attribute, string currentDisplay, string raw)
        {
            return Extended(attribute).RawToDisplay(raw);
        }

        public bool IsValueInRangeOfEditionAttribute(IAttribute attribute, string edit)
        {
            return Extended(attribute).IsInRange(edit);
        }

        /// <summary>
        /// Writes an edited value to the drive (the attribute raises ValueChanged).
        /// </summary>
        public void WriteEditModeValueOfEditionAttribute(IAttribute attribute, string edit)
        {
            Extended(attribute).WriteEdit(edit);
        }

        /// <summary>
        /// The raw value of an edit text; null when the text is not valid.
        /// </summary>
        public string GetRawValueFromEditModeValue(IAttribute attribute, string edit)
        {
            return Extended(attribute).EditToRaw(edit);
        }

        /// <summary>
        /// The texts to choose from, an object[] of strings.
        /// </summary>
        public object GetPossibleValuesOfEditionAttribute(IAttribute attribute)
        {
            return Extended(attribute).PossibleValues();
        }

        public string GetEditModeValueOfEditionAttribute(IAttribute attribute)
        {
            return Extended(attribute).EditValue();
        }

        public string GetDisplayModeValueOfDisplayAttribute(IAttribute attribute)
        {
            return Extended(attribute).DisplayValue();
        }

        /// <summary>
        /// The edit text one step up (increment) or down.
        /// </summary>
        public string GetEditModeIncDecrementedValue(IAttribute attribute, string edit, bool increment)
        {
            return Extended(attribute).Step(edit, increment);
        }

        private static IExtendedAttribute Extended(IAttribute attribute)
        {
            IExtendedAttribute extended = attribute as IExtendedAttribute;
            if (extended == null)
            {
                throw new ArgumentException("The attribute has no value conversions.", "attribute");
            }
            return extended;
        }
    }

    /// <summary>
    /// The configuration file belongs to another device.
    /// </summary>
    [Serializable]
    public class DeviceMismatchException : Exception
    {
        public DeviceMismatchException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The file is not a scope configuration, or is damaged.
    /// </summary>
    [Serializable]
    public class InvalidScopeConfigFileException : Exception
    {
        public InvalidScopeConfigFileException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
