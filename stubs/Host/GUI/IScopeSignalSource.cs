// Stand-in for the host framework (GUI library, oscilloscope): what a scope samples.
namespace GUILibraryInterfaces.Oscilloscope
{
    /// <summary>
    /// A device whose numeric parameters a scope samples, by path.
    /// </summary>
    public interface IScopeSignalSource
    {
        /// <summary>
        /// The physical value of the parameter now.
        /// </summary>
        double ReadNumeric(string path);
    }
}
