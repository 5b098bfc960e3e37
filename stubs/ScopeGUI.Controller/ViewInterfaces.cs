// Stand-in for the ScopeGUI library (the scope controller/model library of the host application):
// the view interfaces of ScopeGUI.IView, implemented by the panel and the widgets of ScopePanel.
// Each holds only the members that the controllers, the brick or the panel's menu functions call.
using System.Collections.Generic;
using System.Drawing;
using ScopeGUI.Architecture.ScopeModel;
using ScopeGUI.Controller;
using ScopeGUI.ScopeData;
using ScopeGUI.Services;

namespace ScopeGUI.IView
{
    /// <summary>
    /// A widget that can be shown or hidden.
    /// </summary>
    public interface IWidgetBase
    {
        bool IsVisible { get; set; }
    }

    /// <summary>
    /// The scope panel, attached to the ScopeController as its View.
    /// </summary>
    public interface IScopeView
    {
        ScopeStates ScopesStatusManagement { set; }

        int SettingPanelWidth { get; }

        T GetWidget<T>(WidgetType widgetType);

        ITraceView GetTraceWidget();

        void ToggleWidget(WidgetType widgetType, bool show);

        void ScopeTypeChanged(ScopeType scopeType);

        void ReloadData();

        void ClearTraceHMI();

        void SelectSlowScope();

        void SelectFastScope();

        void AddTraceComment();

        void SaveCopyTraceImage();

        void GetFftConfiguration();

        void ImportScopeTrace();

        void ExportScopeTrace();

        void OpenScopeConfiguration();

        void SaveScopeConfiguration();
    }

    /// <summary>
    /// The chart widget, the view of the TraceController.
    /// </summary>
    public interface ITraceView
    {
        TraceController Presenter { set; }

        TraceDisplayType DisplayType { get; set; }

        ScopeStates ScopesStatusManagement { set; }

        void LoadData(IScopeConfiguration iScopeConfiguration);

        void AddChannel(ChannelData channelData);

        void AddChannel(TraceData traceData);

        void UpdateChannel(ChannelData channelData, bool keepTraceActive);

        void ResetTraceAge(ChannelData channelData);

        void RemoveChannel(ChannelData channelData);

        void RemoveChannel(string traceId);

        void ChangeTraceColor(string channelId, Color channelColor);

        void ShowTrace(string channelId, bool showTrace);

        void ChangeTraceSelection(string channelId, bool isSelected);

        void UpdateTraceData(string traceId, Dictionary<double, double> data);

        void ClearDataPoints(string traceId);

        void SetTraceSampling(double samplingDuration);

        void SetTraceSamplingWindow(double windowSize, double duration);

        void AutoScale();

        void BeginUpdate();

        void EndUpdate();
    }

    /// <summary>
    /// The Channels widget, the view of the ChannelController.
    /// </summary>
    public interface IChannelView : IWidgetBase
    {
        ChannelController Presenter { set; }

        ScopeStates ScopesStatusManagement { set; }

        void LoadData(ChannelData channelData, IScopeConfiguration iScopeConfiguration);

        void SelectTrace(string path, string deviceName, string traceId);

        void ChangeDisplayMode(bool timeDisplayMode);
    }

    /// <summary>
    /// The Triggers widget, the view of the TriggerController.
    /// </summary>
    public interface ITriggerView : IWidgetBase
    {
        TriggerController Presenter { set; }

        ScopeStates ScopesStatusManagement { set; }

        void LoadData(TriggerData triggerData, IScopeConfiguration iScopeConfiguration);
    }

    /// <summary>
    /// The Settings widget, the view of the SettingsController.
    /// </summary>
    public interface ISettingsView : IWidgetBase
    {
        SettingsController Presenter { set; }

        ScopeStates ScopesStatusManagement { set; }

        void LoadData(SettingsData settingsData, IScopeConfiguration iScopeConfiguration, DeviceScopeAttributeMapping scopeAttribMapping);
    }

    /// <summary>
    /// The Capture Data widget, the view of the CaptureDataController.
    /// </summary>
    public interface ICaptureView : IWidgetBase
    {
        CaptureDataController Presenter { set; }

        ScopeStates ScopesStatusManagement { set; }

        void LoadData(CaptureData captureData, IScopeConfiguration iScopeConfiguration);
    }
}
