namespace CytaRex.Enums
{
    /// <summary>
    /// Supported themes of the app.
    /// </summary>
    public enum Themes
    {
        /// <summary>
        /// Explicit numbers let a stored theme map back after reordering.
        /// </summary>
        Light = 0,
        Dark = 1
    }
}
