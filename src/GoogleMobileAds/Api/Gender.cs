namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The Gender.
    /// </summary>
    public enum Gender :int
    {
        /// <summary>
        /// Unknown is zero, so default(Gender) reads as Unknown.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
