namespace Assets.SimpleAndroidNotifications.Enums
{
    /// <summary>
    /// Each value must equal the Android constant named beside it, so never renumber these.
    /// </summary>
    public enum NotificationImportance
    {
        Unspecified = -1000,     // USE_DEFAULT_IMPORTANCE IMPORTANCE_UNSPECIFIED
        None = 0,     // IMPORTANCE_NONE
        Min = 1,     // IMPORTANCE_MIN
        Low = 2,     // IMPORTANCE_LOW
        Default = 3,     // IMPORTANCE_DEFAULT
        High = 4,     // IMPORTANCE_HIGH
        Max = 5      // IMPORTANCE_MAX
    }
}
