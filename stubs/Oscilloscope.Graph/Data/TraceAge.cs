// Stand-in for the Oscilloscope.Graph chart library: the history age of a trace.
namespace Oscilloscope.Graph.Data
{
    /// <summary>
    /// Age of a kept trace: Current is the live one, First to Third are older ones, drawn fainter.
    /// </summary>
    public enum TraceAge
    {
        Current = 0,
        First = 1,
        Second = 2,
        Third = 3
    }
}
