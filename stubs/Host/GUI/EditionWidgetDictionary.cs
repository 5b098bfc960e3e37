// Stand-in for the host framework (extended GUI library): which editor edits a data type.
using System.Collections.Generic;
using Types;

namespace ExtGUILibrary.Controls.Syncfusion.ExtPSGridGrouping.Dictionaries
{
    /// <summary>
    /// The editor of a data type: "ComboBox" or "TextBox".
    /// </summary>
    public class EditionWidgetEntry
    {
        public EditionWidgetEntry(string widgetCtrlId)
        {
            WidgetCtrlId = widgetCtrlId;
        }

        public string WidgetCtrlId { get; private set; }
    }

    /// <summary>
    /// The editors by data-type id: enums are chosen in a combo box, every other type is typed in a text box.
    /// </summary>
    public class EditionWidgetDictionary
    {
        private static readonly EditionWidgetEntry textBox = new EditionWidgetEntry("TextBox");
        private readonly Dictionary<string, EditionWidgetEntry> entries = new Dictionary<string, EditionWidgetEntry>();

        public EditionWidgetDictionary()
        {
            entries.Add(DataTypeId.Enum, new EditionWidgetEntry("ComboBox"));
            entries.Add(DataTypeId.Int16, textBox);
            entries.Add(DataTypeId.UInt16, textBox);
            entries.Add(DataTypeId.Int32, textBox);
            entries.Add(DataTypeId.UInt32, textBox);
            entries.Add(DataTypeId.Register, textBox);
            entries.Add(DataTypeId.Mixed, textBox);
        }

        /// <summary>
        /// The editor of the data type; a text box for an id not listed.
        /// </summary>
        public EditionWidgetEntry this[string dataTypeId]
        {
            get
            {
                EditionWidgetEntry entry;
                return dataTypeId != null && entries.TryGetValue(dataTypeId, out entry) ? entry : textBox;
            }
        }
    }
}
