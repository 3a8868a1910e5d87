/*
 * Logs in five times in a row. Each time it asks the endpoint state service which server to use,
 * calls that server's login endpoint and reports the response back, so repeated transport failures
 * can switch servers. Arguments: primary server, secondary server, store department id, key and
 * pin code.
 */
using System;

using Clients.SailPlay.Models;
using Clients.SailPlay.RequestBody;
using Clients.SailPlay.ResponceContent;
using Clients.SailPlay.Services;

using RestSharp;

using Serilog;

var config = new SailPlayConfig { Server = args[0], SecondaryServer = args[1] };
var service = new SailPlayEndpointStateService(() => config, new LoggerConfiguration().WriteTo.Console().CreateLogger());
// Interpolating the body in the request path uses its ToString form, a query string in id, key,
// pin order.
var login = new LoginRequestBody(args[2], args[3], args[4]);

for (var i = 0; i < 5; i++)
{
    var server = service.GetActiveServer();
    using var client = new RestClient(server);
    var response = await client.ExecuteAsync<LoginResponceContent>(new RestRequest($"api/v2/login/?{login}"));
    service.ProcessFailoverState(server, response);
    Console.WriteLine($"{server}: {response.ResponseStatus}, token {response.Data?.Token}");
}
