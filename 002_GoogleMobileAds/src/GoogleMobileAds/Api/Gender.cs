namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the gender of the user for targeting purposes.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The gender of the user is unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// The gender of the user is male.
        /// </summary>
        Male = 1,

        /// <summary>
        /// The gender of the user is female.
        /// </summary>
        Female = 2,
    }
}
