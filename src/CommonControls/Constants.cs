/*
 * Shared literal values for the common controls: characters and strings for 0 and 1, a default box
 * text and box sizes, small integers, the function-state key and its values, and key codes for
 * editing and arrow keys.
 */
using System;
using System.Windows.Forms;

namespace ScopePanel.CommonControls
{
    public static class Constants
    {
        public const char BYTE_0_AS_CHAR = '0';
        public const string BYTE_0_AS_STRING = "0";
        public const char BYTE_1_AS_CHAR = '1';
        public const string BYTE_1_AS_STRING = "1";
        /// <summary>
        /// Four characters long, the same as TEXTBLOCK_WIDTH_16.
        /// </summary>
        public const string DEFAULT_TEXTBOX_VALUE = "0000";
        public const int TEXTBLOCK_WIDTH_16 = 4;
        public const int TEXTBLOCK_WIDTH_32 = 8;
        public const int TEXTBOX_HEIGHT = 20;
        public const int WIDTH_16 = 135;
        public const int WIDTH_32 = 255;
        public const int WIDTH_NUMERIC = 100;

        public const int Number_0 = 0;
        public const int Number_1 = 1;
        public const int Number_2 = 2;
        public const int Number_3 = 3;
        public const int Number_4 = 4;

        /// <summary>
        /// The same key string the system functions pass to FunctionManager for the checked state.
        /// </summary>
        public const string STATUS_CHECKED = "Status.checked";

        public const string STATUS_TRUE = "true";

        public const string STATUS_FALSE = "false";

        /// <summary>
        /// Windows virtual-key codes, wrapped as IntPtr.
        /// </summary>
        public static readonly IntPtr BACK_KEY = new IntPtr(8);
        public static readonly IntPtr DEL_KEY = new IntPtr(46);

        public static readonly IntPtr LEFT_KEY = new IntPtr(37);
        public static readonly IntPtr RIGHT_KEY = new IntPtr(39);
        public static readonly IntPtr UP_KEY = new IntPtr(38);
        public static readonly IntPtr DOWN_KEY = new IntPtr(40);
    }
}
