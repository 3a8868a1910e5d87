/*
 * Checks how failed responses and exceptions are sorted into failure reasons. The cases are a
 * timed-out response, WebException statuses, a refused socket, and a refused socket wrapped as an
 * inner exception. Other exceptions and null count as no failure.
 */
using System;
using System.Net;
using System.Net.Sockets;

using Clients.SailPlay.Enums;
using Clients.SailPlay.Helpers;

using RestSharp;

using Xunit;

namespace Clients.SailPlay.Tests
{
    public class SailPlayFailoverClassifierTests
    {
        [Fact]
        public void TimedOutResponseIsTimeout()
        {
            // A TimedOut status alone is enough, and no exception is attached.
            var response = new RestResponse(new RestRequest()) { ResponseStatus = ResponseStatus.TimedOut };

            Assert.True(SailPlayFailoverClassifier.TryClassifyFailure(response, out var reason));
            Assert.Equal(SailPlayFailureReason.Timeout, reason);
        }

        /// <summary>
        /// The last row wraps a refused socket as an inner exception. It still classifies as
        /// Connection, so the inner exception is examined.
        /// </summary>
        public static TheoryData<Exception, SailPlayFailureReason> Failures => new()
        {
            { new WebException("dns", WebExceptionStatus.NameResolutionFailure), SailPlayFailureReason.Dns },
            { new WebException("connect", WebExceptionStatus.ConnectFailure), SailPlayFailureReason.Connection },
            { new WebException("timeout", WebExceptionStatus.Timeout), SailPlayFailureReason.Timeout },
            { new SocketException((int) SocketError.ConnectionRefused), SailPlayFailureReason.Connection },
            { new InvalidOperationException("wrapped", new SocketException((int) SocketError.ConnectionRefused)), SailPlayFailureReason.Connection }
        };

        [Theory]
        [MemberData(nameof(Failures))]
        public void ClassifiesTransportExceptions(Exception exception, SailPlayFailureReason expected)
        {
            Assert.True(SailPlayFailoverClassifier.TryClassifyException(exception, out var reason));
            Assert.Equal(expected, reason);
        }

        [Fact]
        public void OtherExceptionsAreNoFailure()
        {
            Assert.False(SailPlayFailoverClassifier.TryClassifyException(new ArgumentException("other"), out _));
            // A null exception returns false and does not throw.
            Assert.False(SailPlayFailoverClassifier.TryClassifyException(null, out _));
        }
    }
}
