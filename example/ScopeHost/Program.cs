using System;
using System.Windows.Forms;

namespace ScopeHost
{
    /// <summary>
    /// Starts the example host with the scope panel.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new HostWindow());
        }
    }
}
