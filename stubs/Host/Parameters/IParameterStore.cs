// Stand-in for the parameter manager: where the raw values of the parameters are kept (the drive).
using System;

namespace ParametersManager
{
    /// <summary>
    /// Reads and writes the raw values of parameters by path and tells when one was written.
    /// </summary>
    public interface IParameterStore
    {
        string ReadRaw(string path);

        void WriteRaw(string path, string raw);

        event Action<string> ValueChanged;
    }
}
