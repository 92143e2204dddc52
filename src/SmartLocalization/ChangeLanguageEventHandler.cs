namespace SmartLocalization
{
    /// <summary>
    /// Handler for ChangeLanguageEvent.
    /// </summary>
    public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);
}
