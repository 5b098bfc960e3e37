// Stand-in for the host framework (function manager): message-box configuration.
namespace DD.FM
{
    /// <summary>
    /// Icon of a host message box.
    /// </summary>
    public enum MsgIco
    {
        Error,
        Warning,
        Information,
        Question
    }

    /// <summary>
    /// Style of a host message box; YesNo shows Yes and No buttons, unless the Btn3 button set is asked for.
    /// </summary>
    public enum MsgStyle
    {
        OK,
        YesNo,
        Modal,
        Blocking,
        Normal,
        Sizable
    }

    /// <summary>
    /// Buttons of a host message box and the button pressed; YesNo shows Yes and No, the others one OK button, which
    /// answers Btn3 in the Btn3 button set.
    /// </summary>
    public enum MsgBt
    {
        OK,
        Yes,
        No,
        YesNo,
        Btn3
    }

    /// <summary>
    /// How a host message box looks: icon, style, buttons and title.
    /// </summary>
    public class MsgConf
    {
        public MsgConf(MsgIco icon, MsgStyle style, MsgBt buttons, string title)
        {
            Icon = icon;
            Style = style;
            Buttons = buttons;
            Title = title;
        }

        public MsgIco Icon { get; private set; }

        public MsgStyle Style { get; private set; }

        public MsgBt Buttons { get; private set; }

        public string Title { get; private set; }
    }
}
