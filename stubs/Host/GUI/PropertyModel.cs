// Stand-in for the host framework (GUI library): the designer property model of panels.
namespace GUILibraryInterfaces.Common.PropertyModel
{
    /// <summary>
    /// How a modelled property is applied to its target.
    /// </summary>
    public enum OperationValue
    {
        Assign,
        Append
    }

    /// <summary>
    /// A panel property bound to a device attribute (PSBackColor, PSVisible, PSWidgetIdentifer).
    /// </summary>
    public class ModelProperty
    {
        public ModelProperty()
        {
            AttributeName = string.Empty;
            AttributeType = string.Empty;
        }

        public string AttributeName { get; set; }

        public string AttributeType { get; set; }

        public OperationValue Operation { get; set; }
    }
}
