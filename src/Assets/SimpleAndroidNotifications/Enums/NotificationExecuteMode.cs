namespace Assets.SimpleAndroidNotifications.Enums
{
    /// <summary>
    /// Values follow declaration order (0, 1, 2), so reordering changes passed values.
    /// </summary>
    public enum NotificationExecuteMode
    {
        Inexact,
        Exact,
        ExactAndAllowWhileIdle
    }
}
