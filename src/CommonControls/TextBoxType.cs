namespace ScopePanel.CommonControls
{
    /// <summary>
    /// Width of the binary ExtTextBox: 4 blocks of 16 bits or 8 blocks of 32 bits.
    /// </summary>
    public enum TextBoxType
    {
        Byte16,
        Byte32
    }
}
