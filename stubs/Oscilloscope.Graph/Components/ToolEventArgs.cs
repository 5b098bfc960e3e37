// Stand-in for the Oscilloscope.Graph chart library: the arguments of the chart's tool events.
using System;

namespace Oscilloscope.Graph.Components
{
    /// <summary>
    /// A chart tool (SwitchFft, CopyTrace, ZoomArea, ZoomIn, ZoomOut, AutoScale, Pan, Cursor, Legend,
    /// DeleteAllTrace) became usable or unusable.
    /// </summary>
    public class ToolEnabledEventArgs : EventArgs
    {
        public ToolEnabledEventArgs(string name, bool enabled)
        {
            Name = name;
            Enabled = enabled;
        }

        public string Name { get; private set; }

        public bool Enabled { get; private set; }
    }

    /// <summary>
    /// A switchable chart tool (ZoomArea, Pan, Cursor, Legend) was switched on or off.
    /// </summary>
    public class ToolCheckedEventArgs : EventArgs
    {
        public ToolCheckedEventArgs(string name, bool isChecked)
        {
            Name = name;
            Checked = isChecked;
        }

        public string Name { get; private set; }

        public bool Checked { get; private set; }
    }
}
