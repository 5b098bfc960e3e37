// Stand-in for the host GUI library's tree view (GUILibraryInterfaces.DialogBox.PSTreeViewAdv), the host's
// subclass of the Syncfusion TreeViewAdv (a paid library, also stood in by this project).
using Syncfusion.Windows.Forms.Tools;

namespace GUILibraryInterfaces.DialogBox
{
    /// <summary>
    /// The tree view the host GUI library offers its dialog panels; it adds nothing to TreeViewAdv.
    /// </summary>
    public class PSTreeViewAdv : TreeViewAdv
    {
    }
}
