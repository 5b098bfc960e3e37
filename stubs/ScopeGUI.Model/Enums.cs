// Stand-in for the ScopeGUI library (the scope controller/model library of the host application):
// the enumerations shared by the panel, the model, the controllers and the chart.
namespace ScopeGUI
{
    /// <summary>
    /// Identifies a widget of the scope panel.
    /// </summary>
    public enum WidgetType
    {
        ChannelWidgetType,
        TriggerWidgetType,
        SettingsWidgetType,
        CaptureDataWidgetType
    }

    /// <summary>
    /// The scope's acquisition type (SlowScope, FastScope) and the kind of trace it records (XYTTrace, GenericTrace).
    /// </summary>
    public enum ScopeType
    {
        SlowScope,
        FastScope,
        XYTTrace,
        GenericTrace
    }

    /// <summary>
    /// The trigger view.
    /// </summary>
    public enum TriggerType
    {
        NONE,
        Standard,
        Expert,
        PerChannel,
        Waveform
    }

    /// <summary>
    /// The start or the stop side of a StartStop trigger.
    /// </summary>
    public enum StartStop
    {
        Start,
        Stop
    }

    /// <summary>
    /// Which list of the active trigger a call targets.
    /// </summary>
    public enum TriggersList
    {
        Standard,
        Start,
        Stop
    }

    /// <summary>
    /// How the FFT view shows the spectrum.
    /// </summary>
    public enum FftDisplayMode
    {
        Power,
        Amplitude
    }
}

namespace ScopeGUI.Architecture.ScopeModel
{
    /// <summary>
    /// The acquisition state. READY: not acquiring, editing allowed.
    /// </summary>
    public enum ScopeStates
    {
        READY,
        Run,
        TimedRun,
        TimedRunCompleted
    }

    /// <summary>
    /// Time or FFT view of the chart.
    /// </summary>
    public enum TraceDisplayType
    {
        Scope = 0,
        ScopeXY = 1,
        ScopeFFT = 2
    }

    /// <summary>
    /// A live trace (Intern) or an imported or kept one (Extern).
    /// </summary>
    public enum TraceType
    {
        Intern,
        Extern
    }
}
