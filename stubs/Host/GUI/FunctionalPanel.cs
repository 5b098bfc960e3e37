// Stand-in for the host framework (GUI library): the base of the plug-in panels the host loads.
using System.Collections.Generic;
using System.Windows.Forms;
using ArchitectureLayer.Architecture;
using GUILibraryInterfaces.Common.PropertyModel;

namespace GUILibraryInterfaces.FunctionalPanel
{
    /// <summary>
    /// A plug-in panel: the host calls SetKernel, sets its properties, calls BuildLayout, and Unload before closing it.
    /// </summary>
    public class FunctionalPanel : UserControl
    {
        /// <summary>
        /// The kernel given by SetKernel.
        /// </summary>
        protected IKernel kernel;

        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        private readonly ModelProperty widgetIdentifier = new ModelProperty();

        public ModelProperty PSWidgetIdentifer
        {
            get { return widgetIdentifier; }
        }

        public virtual void SetKernel(IKernel kernel)
        {
            this.kernel = kernel;
        }

        public virtual void SetPropertyValue(string name, object value)
        {
            properties[name] = value;
        }

        /// <summary>
        /// The value last set under the name; null when none was set.
        /// </summary>
        public object GetPropertyValue(string name)
        {
            object value;
            properties.TryGetValue(name, out value);
            return value;
        }

        public virtual void BuildLayout(string context)
        {
        }

        public virtual void Unload()
        {
            properties.Clear();
        }

        /// <summary>
        /// Asks the host, through the kernel, to show the help topic.
        /// </summary>
        public void ShowHelp(string helpId)
        {
            if (kernel != null)
            {
                kernel.ShowHelp(helpId);
            }
        }
    }
}
