// Stand-in for the ScopeGUI library (controllers): the presenter of the Triggers widget. It keeps the active scope's
// trigger: view, mode, conditions, delay and filter of the Standard, Start and Stop triggers.
using System.Collections.Generic;
using System.Windows.Forms;
using ScopeGUI.Architecture.ScopeModel;
using ScopeGUI.IView;
using ScopeGUI.ScopeData;

namespace ScopeGUI.Controller
{
    /// <summary>
    /// Presenter of the Triggers widget (ITriggerView).
    /// </summary>
    public class TriggerController
    {
        private readonly ScopeConfiguration configuration;
        private ITriggerView view;

        internal TriggerController(ScopeConfiguration configuration)
        {
            this.configuration = configuration;
        }

        /// <summary>
        /// The Triggers widget; set by the widget when it gets this presenter.
        /// </summary>
        public ITriggerView View
        {
            set { view = value; }
        }

        private TriggerData Triggers
        {
            get { return configuration.ActiveScope.Triggers; }
        }

        private TriggerSettings Trigger
        {
            get { return Triggers.ActiveTrigger; }
        }

        public void ReloadData()
        {
            if (view != null)
            {
                view.LoadData(Triggers, configuration);
            }
        }

        /// <summary>
        /// The drive's parameters, grouped, with a TriggerParameterInfo in each leaf's Tag.
        /// </summary>
        public TreeNode GetParameterList()
        {
            return configuration.BuildParameterTree(p => new TriggerParameterInfo(p, configuration.DeviceName));
        }

        /// <summary>
        /// The conditions of the Standard (or Start) trigger, and of the Stop trigger in StartStop mode.
        /// </summary>
        public List<ParameterInfo> GetSelectedParameters()
        {
            List<ParameterInfo> parameters = new List<ParameterInfo>(Trigger.TriggerList[0].SetConditions);
            if (Trigger.IsStartStop)
            {
                parameters.AddRange(Trigger.TriggerList[1].SetConditions);
            }
            return parameters;
        }

        /// <summary>
        /// Adds a condition to the Standard trigger; false when it is there already or no more are allowed.
        /// </summary>
        public bool AddParameter(TriggerParameterInfo parameter)
        {
            TriggerEntry entry = Trigger.Get(TriggersList.Standard);
            if (!Triggers.MultiTriggerSupported && entry.SetConditions.Count > 0)
            {
                return false;
            }
            return entry.Add(parameter);
        }

        /// <summary>
        /// The conditions of StartStop mode: start in the Start trigger, stop in the Stop trigger.
        /// </summary>
        public bool AddParameter(TriggerParameterInfo start, TriggerParameterInfo stop)
        {
            if (start == null || stop == null)
            {
                return false;
            }
            SetOnly(Trigger.Get(TriggersList.Start), start);
            SetOnly(Trigger.Get(TriggersList.Stop), stop);
            return true;
        }

        public bool ModifyParameter(TriggerParameterInfo oldParameter, TriggerParameterInfo newParameter)
        {
            return Trigger.Get(TriggersList.Standard).Replace(oldParameter, newParameter);
        }

        public bool ModifyParameter(StartStop startStop, TriggerParameterInfo oldParameter, TriggerParameterInfo newParameter)
        {
            if (newParameter == null)
            {
                return false;
            }
            SetOnly(Trigger.Get(ListOf(startStop)), newParameter);
            return true;
        }

        /// <summary>
        /// Stores the condition as the widget shows it (type, levels, link, enable, delay, filter) in the trigger of the list.
        /// </summary>
        public void UpdateTrigger(TriggerParameterInfo parameter, TriggersList list)
        {
            if (parameter == null)
            {
                return;
            }
            TriggerEntry entry = Trigger.Get(list);
            TriggerCondition slot = entry.Find(parameter.Path, parameter.DeviceName);
            if (slot != null)
            {
                if (slot.TriggerParameter != parameter)
                {
                    entry.Replace(slot.TriggerParameter, parameter);
                }
            }
            else if (list == TriggersList.Standard)
            {
                entry.Add(parameter);
            }
            else
            {
                SetOnly(entry, parameter);
            }
        }

        public void UpdateTrigger(StartStop startStop, TriggerParameterInfo parameter)
        {
            UpdateTrigger(parameter, ListOf(startStop));
        }

        public void RemoveParameter(TriggerParameterInfo parameter, TriggersList list)
        {
            if (parameter != null)
            {
                Trigger.Get(list).Remove(parameter.Path, parameter.DeviceName);
            }
        }

        /// <summary>
        /// Single, Auto or StartStop; StartStop keeps only the first condition as its start condition.
        /// </summary>
        public void SetTriggerMode(EnumDataObject mode)
        {
            Trigger.Mode = mode;
            if (Trigger.IsStartStop)
            {
                KeepFirst(Trigger.Get(TriggersList.Start));
            }
        }

        public void SetTriggerDelay(double delay)
        {
            Trigger.Get(TriggersList.Standard).Delay = delay;
        }

        public void SetTriggerDelay(StartStop startStop, double delay)
        {
            Trigger.Get(ListOf(startStop)).Delay = delay;
        }

        public void SetTriggerFilter(double filter)
        {
            Trigger.Get(TriggersList.Standard).Filter = filter;
        }

        public void SetTriggerFilter(StartStop startStop, double filter)
        {
            Trigger.Get(ListOf(startStop)).Filter = filter;
        }

        /// <summary>
        /// Two new conditions on the drive's first parameter, for the start and the stop of StartStop mode.
        /// </summary>
        public List<TriggerParameterInfo> GetStartStopTriggerParameter()
        {
            List<TriggerParameterInfo> parameters = new List<TriggerParameterInfo>();
            if (configuration.Drive.Parameters.Count > 0)
            {
                parameters.Add(new TriggerParameterInfo(configuration.Drive.Parameters[0], configuration.DeviceName));
                parameters.Add(new TriggerParameterInfo(configuration.Drive.Parameters[0], configuration.DeviceName));
            }
            return parameters;
        }

        /// <summary>
        /// Standard or Expert. The Standard view has one condition, no delay or filter, and no StartStop mode.
        /// </summary>
        public void SetTriggerView(TriggerType triggerType)
        {
            Triggers.SelectedDisplay = triggerType;
            if (triggerType != TriggerType.Standard)
            {
                return;
            }
            if (Trigger.IsStartStop)
            {
                Trigger.Mode = TriggerData.FindById(Triggers.SupportedModes, "Single");
            }
            TriggerEntry entry = Trigger.Get(TriggersList.Standard);
            KeepFirst(entry);
            entry.Delay = 0;
            entry.Filter = 0;
        }

        private static TriggersList ListOf(StartStop startStop)
        {
            return startStop == StartStop.Start ? TriggersList.Start : TriggersList.Stop;
        }

        private static void SetOnly(TriggerEntry entry, TriggerParameterInfo parameter)
        {
            entry.Clear();
            entry.SetCondition(0, parameter);
        }

        private static void KeepFirst(TriggerEntry entry)
        {
            List<TriggerParameterInfo> conditions = entry.SetConditions;
            for (int i = 1; i < conditions.Count; i++)
            {
                entry.Remove(conditions[i].Path, conditions[i].DeviceName);
            }
        }
    }
}
