// Stand-in for the parameter manager: which value of a parameter an attribute gives.
namespace ParametersManager.Valorizations.Mode
{
    /// <summary>
    /// The attribute giving the value to edit ("editing") or the value shown ("display").
    /// </summary>
    public enum AttributeMode
    {
        Editing,
        Display
    }
}
