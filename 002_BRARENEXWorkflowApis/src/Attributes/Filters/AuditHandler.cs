/*
 * Sits in the message handler pipeline and reads the body of each request before passing it on,
 * and of each response once the inner handlers finish. Nothing awaits these reads, so the response
 * never waits for them, and a read that faults just ends its continuation.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace BRARENEX.Workflow.Apis.Attributes.Filters
{
    public class AuditHandler : DelegatingHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            HandleAuditing(request);

            // The continuation runs whether or not the inner task succeeded. Reading Result on a
            // faulted or cancelled task rethrows its error wrapped in an AggregateException.
            var task = base.SendAsync(request, cancellationToken)
                .ContinueWith(responseTask =>
                {
                    HandleAuditing(responseTask.Result);
                    return responseTask.Result;
                });

            return task;
        }

        private void HandleAuditing(HttpRequestMessage request)
        {
            if (request.Content != null)
            {
                request.Content.ReadAsByteArrayAsync().ContinueWith(task =>
                {
                    if (task.Exception != null)
                    {
                        return;
                    }
                });
            }
        }

        private void HandleAuditing(HttpResponseMessage responseMessage)
        {
            if (responseMessage.Content != null)
            {
                responseMessage.Content.ReadAsByteArrayAsync().ContinueWith(task =>
                {
                    if (task.Exception != null)
                    {
                        return;
                    }
                });
            }
        }
    }
}
