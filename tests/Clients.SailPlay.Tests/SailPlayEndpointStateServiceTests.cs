/*
 * Drives the failover service directly with responses and reads its state, sometimes through
 * reflection on private fields. Transport failures reported for the active primary switch to the
 * secondary after three. HTTP errors and failures reported for the secondary do not count. Once a
 * recovery window opens, the primary is tried again: success keeps it, while failure returns to
 * the secondary with a longer cooldown.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;

using Clients.SailPlay.Models;
using Clients.SailPlay.ResponceContent;
using Clients.SailPlay.Services;

using RestSharp;

using Serilog;

using Xunit;

namespace Clients.SailPlay.Tests
{
    public class SailPlayEndpointStateServiceTests
    {
        /// <summary>
        /// No request in these tests goes to these hosts. They serve only as addresses the service
        /// compares and returns.
        /// </summary>
        private const string Primary = "http://primary.example";
        private const string Secondary = "http://secondary.example";

        /// <summary>
        /// The delegate builds the config on demand. The logger has no sinks, so its output is
        /// discarded.
        /// </summary>
        private static SailPlayEndpointStateService CreateService(string server, string secondaryServer) =>
            new(() => new SailPlayConfig { Server = server, SecondaryServer = secondaryServer }, new LoggerConfiguration().CreateLogger());

        /// <summary>
        /// Binding to port 0 obtains a free loopback port, and stopping the listener leaves nothing
        /// listening there. The request then fails with a real connection-refused transport error,
        /// not a hand-built response.
        /// </summary>
        private static async Task<RestResponse<LoginResponceContent>> RefusedResponse()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();

            using var client = new RestClient($"http://127.0.0.1:{port}");
            return await client.ExecuteAsync<LoginResponceContent>(new RestRequest("api/v2/login/"));
        }

        /// <summary>
        /// Reports the same response for the same server the given number of times.
        /// </summary>
        private static void Fail(SailPlayEndpointStateService service, string server, RestResponse response, int times)
        {
            for (var i = 0; i < times; i++)
            {
                service.ProcessFailoverState(server, response);
            }
        }

        private static void SwitchAndOpenRecoveryWindow(SailPlayEndpointStateService service, RestResponse refused)
        {
            Fail(service, Primary, refused, 3);
            // Setting the private next-recovery time to DateTime.MinValue puts it in the past, so
            // the next GetActiveServer call tries the primary at once. If the field is renamed,
            // GetField returns null and the null-forgiving call throws.
            typeof(SailPlayEndpointStateService).GetField("_nextRecoveryAttempt", BindingFlags.NonPublic | BindingFlags.Instance)!
                                                .SetValue(service, DateTime.MinValue);
        }

        /// <summary>
        /// Reads the private cooldown field by reflection, so renaming that field breaks this
        /// helper at run time.
        /// </summary>
        private static TimeSpan Cooldown(SailPlayEndpointStateService service) =>
            (TimeSpan) typeof(SailPlayEndpointStateService).GetField("_currentRecoveryCooldown", BindingFlags.NonPublic | BindingFlags.Instance)!
                                                          .GetValue(service)!;

        [Fact]
        public async Task SwitchesToSecondaryOnThirdTransportFailure()
        {
            var service = CreateService(Primary, Secondary);
            var refused = await RefusedResponse();

            // Two failures are still below the threshold, and the third one switches servers.
            Fail(service, Primary, refused, 2);
            Assert.Equal(Primary, service.GetActiveServer());

            service.ProcessFailoverState(Primary, refused);
            Assert.Equal(Secondary, service.GetActiveServer());
        }

        [Fact]
        public async Task IgnoresHttpErrorsAndSecondaryFailures()
        {
            var service = CreateService(Primary, Secondary);
            // This response is Completed with status 500, so it counts as an HTTP error and not as
            // a transport failure.
            var serverError = new RestResponse(new RestRequest()) { ResponseStatus = ResponseStatus.Completed, StatusCode = HttpStatusCode.InternalServerError };
            var refused = await RefusedResponse();

            Fail(service, Primary, serverError, 3);
            // Refused responses reported for the secondary while the primary is active do not
            // count either.
            Fail(service, Secondary, refused, 3);

            Assert.Equal(Primary, service.GetActiveServer());
        }

        [Theory]
        [InlineData(Primary, "", Primary)]
        [InlineData(Primary, "ftp://secondary.example", Primary)]
        [InlineData("", Secondary, Secondary)]
        [InlineData("primary", "secondary", null)]
        public async Task WithoutTwoValidServersUsesTheValidOne(string server, string secondaryServer, string expected)
        {
            var service = CreateService(server, secondaryServer);

            Fail(service, server, await RefusedResponse(), 3);

            Assert.Equal(expected, service.GetActiveServer());
        }

        [Fact]
        public async Task RecoveryTriesPrimaryAndKeepsItOnSuccess()
        {
            var service = CreateService(Primary, Secondary);
            var refused = await RefusedResponse();
            SwitchAndOpenRecoveryWindow(service, refused);

            // With the window open, the primary is handed out again as a trial.
            Assert.Equal(Primary, service.GetActiveServer());

            service.ProcessFailoverState(Primary, new RestResponse(new RestRequest()) { ResponseStatus = ResponseStatus.Completed, StatusCode = HttpStatusCode.OK });
            // After the success, this one failure is below the three-failure threshold, so the
            // primary stays active.
            service.ProcessFailoverState(Primary, refused);
            Assert.Equal(Primary, service.GetActiveServer());
        }

        [Fact]
        public async Task FailedRecoveryReturnsToSecondaryAndDoublesCooldown()
        {
            var service = CreateService(Primary, Secondary);
            var refused = await RefusedResponse();
            SwitchAndOpenRecoveryWindow(service, refused);
            Assert.Equal(Primary, service.GetActiveServer());

            // A single failure during the trial is enough to return to the secondary.
            service.ProcessFailoverState(Primary, refused);

            Assert.Equal(Secondary, service.GetActiveServer());
            Assert.Equal(TimeSpan.FromMinutes(60), Cooldown(service));
        }
    }
}
