namespace GoogleMobileAds.Common.Mediation.Chartboost
{
    /// <summary>
    /// Chartboost client.
    /// </summary>
    public interface IChartboostClient
    {
        /// <summary>
        /// Restricts the data collection.
        /// </summary>
        /// <param name="shouldRestrict">Should restrict.</param>
        void RestrictDataCollection(bool shouldRestrict);
    }
}
