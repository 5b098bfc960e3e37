// Stand-in for the host framework (kernel interfaces): the user level of the session.
namespace KernelInterfaces.Architecture
{
    /// <summary>
    /// User level of the host session; at Templates the panel leaves the function states alone.
    /// </summary>
    public enum UserLevel
    {
        Operator,
        Expert,
        Templates
    }
}
