namespace PELDADOR.Enums
{
    /// <summary>
    /// The supported languages of the app.
    /// </summary>
    public enum AppLanguage
    {
        /// <summary>
        /// Values are explicit, so changing them alters any stored or compared number.
        /// </summary>
        Arabic = 0, English = 1
    }
}
