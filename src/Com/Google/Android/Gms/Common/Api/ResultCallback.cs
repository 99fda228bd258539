namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// Callback interface for delivering the results of asynchronous operations.
    /// </summary>
    /// <typeparam name="R">the type of the result class used for the callback</typeparam>
    public interface ResultCallback<R> where R : Result
    {
        /// <summary>
        /// Called when the operation completes and a result is available.
        /// </summary>
        /// <param name="r">the result, will never be null</param>
        void onResult(R r);
    }
}
