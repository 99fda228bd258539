namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// Represents the result of an operation.
    /// </summary>
    public interface Result
    {
        /// <summary>
        /// Get the Status.
        /// </summary>
        /// <returns>Status</returns>
        Status getStatus();
    }
}
