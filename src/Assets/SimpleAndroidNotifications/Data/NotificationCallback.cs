namespace Assets.SimpleAndroidNotifications.Data
{
    /// <summary>
    /// Plain holder with no validation. Id and Data are whatever the sender set.
    /// </summary>
    public class NotificationCallback
    {
        public int Id;

        public string Data;
    }
}
