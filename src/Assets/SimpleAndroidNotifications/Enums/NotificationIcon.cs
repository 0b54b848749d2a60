namespace Assets.SimpleAndroidNotifications.Enums
{
	/// <summary>
	/// Values follow declaration order from 0. Add new icons only at the end.
	/// </summary>
	public enum NotificationIcon
	{
		Bell,
		Biohazard,
		Clock,
		Cloud,
		Coin,
		Crown,
		Diamond,
		Dollar,
		Event,
		Gear,
		Heart,
		Message,
		Power,
		Return,
		Save,
		Search,
		Skull,
		Star,
		Sync,
		Wrench
	}
}
