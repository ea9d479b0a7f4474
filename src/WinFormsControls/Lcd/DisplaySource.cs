namespace IxveTix.WinForms.Lcd {
    /// <summary>
    /// Specify whether the character in the display is stored in the Data RAM (DDRAM)
    /// or in the Character Generator RAM (CGRAM)
    /// </summary>
    public enum DisplaySource {
        /// <summary>
        /// No member is zero; a zero value is drawn as DDRAM.
        /// </summary>
        DDRAM = 1,
        CGRAM = 2
    }
}
