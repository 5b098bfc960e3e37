// Stand-in for the ScopeGUI library (services): the FFT settings, the component that reports its container's
// disposal, and the host file dialog helper.
using System;
using System.ComponentModel;
using ArchitectureLayer.Architecture;
using DD.FM.Architecture;
using GUILibraryInterfaces.DialogBox;

namespace ScopeGUI
{
    /// <summary>
    /// The settings of the FFT view, edited in place by the FFT dialog.
    /// </summary>
    public class FftSettings
    {
        public FftSettings(int startingPoint, int numberOfPoints, FftDisplayMode mode)
        {
            StartingPoint = startingPoint;
            NumberOfPoints = numberOfPoints;
            FftDisplayMode = mode;
        }

        /// <summary>
        /// Index of the first sample used.
        /// </summary>
        public int StartingPoint { get; set; }

        /// <summary>
        /// 128, 256, 512 or 1024.
        /// </summary>
        public int NumberOfPoints { get; set; }

        public FftDisplayMode FftDisplayMode { get; set; }
    }

    /// <summary>
    /// A component that calls back with true when the container holding it is disposed.
    /// </summary>
    public class Disposer : Component
    {
        private readonly Action<bool> callback;

        public Disposer(Action<bool> callback)
        {
            this.callback = callback;
        }

        protected override void Dispose(bool disposing)
        {
            if (callback != null)
            {
                callback(disposing);
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Helpers of the scope GUI.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Shows the host file dialog; returns the chosen path, or null when the dialog was cancelled.
        /// </summary>
        public static string GetFileOfTypeDialog(IFunctionsProvider functionsProvider, IKernel kernel, FileDialogSettings settings)
        {
            if (functionsProvider == null)
            {
                throw new ArgumentNullException("functionsProvider");
            }
            object[] result = functionsProvider.DisplayFileDialogBox(settings);
            if (result == null || result.Length < 2 || !(result[0] is int) || (int)result[0] != 1)
            {
                return null;
            }
            FileDialogSettings chosen = result[1] as FileDialogSettings;
            return chosen == null || string.IsNullOrEmpty(chosen.SelectedFile) ? null : chosen.SelectedFile;
        }
    }
}
