using System.Windows.Forms;

namespace ScopePanel.CommonControls
{
    /// <summary>
    /// The remaining-time bar of the trace widget.
    /// </summary>
    public class PSProgressBar : ProgressBar
    {
    }
}
