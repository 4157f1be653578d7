namespace GoogleMobileAds.Api
{
#pragma warning disable 1591

    /// <summary>
    /// Specifies the gender enum type.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0 here, unlike GoogleGenger, where Female is 0.
        /// </summary>
        Unknown,
        Male,
        Female
    }

#pragma warning restore 1591
}
