/*
 * Wraps an async Flurl HTTP call in a Polly policy that retries a failing call once, after one
 * second, but only when its response status is 204, 500 or 502; any other exception goes straight
 * to the caller.
 */
using Flurl.Http;
using System.Net;
using System.Security.Authentication;

namespace GALREVAN.PortalApisIntegrations.Common
{
    public static class FlurlRetry
    {
        /// <summary>
        /// A call with no response, such as a lost connection, gives a null status, so it falls to
        /// the default arm and is not retried.
        /// </summary>
        static bool IsWorthRetrying(FlurlHttpException ex) => ex.Call.Response?.StatusCode switch
        {
            (int)HttpStatusCode.NoContent or (int)HttpStatusCode.InternalServerError or (int)HttpStatusCode.BadGateway => true,
            _ => false,
        };

        public static async Task<T> ExecuteAsync<T>(Func<Task<T>> action)
        {
            return await Polly.Policy
            .Handle<FlurlHttpException>(IsWorthRetrying)
            .WaitAndRetryAsync(new[]
            {
                    TimeSpan.FromSeconds(1)
            }).ExecuteAsync(async () =>
            {
                return await action();
            });
        }

        /// <summary>
        /// Extension form of the same policy, callable on the delegate itself.
        /// </summary>
        public static async Task<T> ExecuteAsyncWithRetryAsync<T>(this Func<Task<T>> action)
        {
            return await Polly.Policy
            .Handle<FlurlHttpException>(IsWorthRetrying)
            .WaitAndRetryAsync(new[]
            {
                    TimeSpan.FromSeconds(1)
            }).ExecuteAsync(async () =>
            {
                return await action();
            });
        }
    }
}
