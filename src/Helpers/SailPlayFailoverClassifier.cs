/*
 * Decides whether a RestSharp response failed at transport level and why, mapping it to a Timeout,
 * Dns or Connection reason. A timed-out response status is checked first. Otherwise the attached
 * exception is inspected, walking down its InnerException chain. Only the response status and
 * exception are examined, never the HTTP status code.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

using Clients.SailPlay.Enums;

using RestSharp;

namespace Clients.SailPlay.Helpers
{
    public static class SailPlayFailoverClassifier
    {
        public static bool TryClassifyFailure(RestResponse response, out SailPlayFailureReason reason)
        {
            // reason is default whenever false is returned, including for a null response, so
            // callers should read it only on true.
            reason = default;
            if (response == null)
            {
                return false;
            }

            if (response.ResponseStatus == ResponseStatus.TimedOut)
            {
                reason = SailPlayFailureReason.Timeout;
                return true;
            }

            return TryClassifyException(response.ErrorException, out reason);
        }

        /// <summary>
        /// Same checks as the untyped overload, for typed responses.
        /// </summary>
        public static bool TryClassifyFailure<T>(RestResponse<T> response, out SailPlayFailureReason reason)
        {
            reason = default;
            if (response == null)
            {
                return false;
            }

            if (response.ResponseStatus == ResponseStatus.TimedOut)
            {
                reason = SailPlayFailureReason.Timeout;
                return true;
            }

            return TryClassifyException(response.ErrorException, out reason);
        }

        public static bool TryClassifyException(Exception exception, out SailPlayFailureReason reason)
        {
            reason = default;
            if (exception == null)
            {
                return false;
            }

            // TaskCanceledException derives from OperationCanceledException, and both count as
            // timeouts, so a cancellation is treated as a timeout too.
            if (exception is TimeoutException or TaskCanceledException or OperationCanceledException)
            {
                reason = SailPlayFailureReason.Timeout;
                return true;
            }

            // Web exception statuses other than those listed fall through to the socket and inner
            // exception checks.
            if (exception is WebException webException)
            {
                switch (webException.Status)
                {
                    case WebExceptionStatus.NameResolutionFailure:
                        reason = SailPlayFailureReason.Dns;
                        return true;
                    case WebExceptionStatus.ConnectFailure:
                    case WebExceptionStatus.ReceiveFailure:
                    case WebExceptionStatus.SendFailure:
                    case WebExceptionStatus.ConnectionClosed:
                        reason = SailPlayFailureReason.Connection;
                        return true;
                    case WebExceptionStatus.Timeout:
                        reason = SailPlayFailureReason.Timeout;
                        return true;
                }
            }

            if (exception is SocketException)
            {
                reason = SailPlayFailureReason.Connection;
                return true;
            }

            // Recursing into inner exceptions lets, for example, a SocketException wrapped in
            // another exception be classified as Connection. A chain with no match returns false.
            return exception.InnerException != null && TryClassifyException(exception.InnerException, out reason);
        }
    }
}
