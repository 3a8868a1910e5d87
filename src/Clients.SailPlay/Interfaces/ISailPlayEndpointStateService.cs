/*
 * Contract for choosing the server to call and for feeding each response back, with a generic
 * overload for typed responses, so repeated failures can change the choice.
 */
using RestSharp;

namespace Clients.SailPlay.Interfaces
{
    public interface ISailPlayEndpointStateService
    {
        string GetActiveServer();

        void ProcessFailoverState(string activeServer, RestResponse response);

        void ProcessFailoverState<TEntity>(string activeServer, RestResponse<TEntity> response) where TEntity : class;
    }
}
