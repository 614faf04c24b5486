// The Amazon Simple Workflow (SWF) stand-in. The workflow service is outside and cannot be reached
// here: this plain stand-in, compiled into the API, keeps in memory the tasks the payment code
// hands to its workers (an order placed) and the tasks it pauses while a payment is made at a
// virtual terminal. Nothing carries out a task: no worker runs here.
using System.Collections.Concurrent;

namespace BRARENEX.Workflow.Amazon
{
    public enum ActivityTypeContext
    {
        OrderPlaced
    }

    /// <summary>What a workflow's order step is told: the invoice ordered.</summary>
    public class AmazonWorkflowDto
    {
        public int InvoiceId { get; set; }
    }

    /// <summary>A task of a workflow: its token, its activity and what it carries.</summary>
    public class AmazonMessageDto
    {
        public string TaskToken { get; set; }
        public ActivityTypeContext ActivityType { get; set; }
        public object Input { get; set; }
    }

    public static class AmazonSwfHelpers
    {
        /// <summary>The tasks handed to the workers, in order.</summary>
        public static readonly ConcurrentQueue<AmazonMessageDto> Tasks = new ConcurrentQueue<AmazonMessageDto>();

        /// <summary>The paused tasks by token, with what they wait on.</summary>
        public static readonly ConcurrentDictionary<string, object> Paused = new ConcurrentDictionary<string, object>();

        public static AmazonMessageDto GetAmazonOrderMessage(ActivityTypeContext activityType, AmazonWorkflowDto input)
        {
            return new AmazonMessageDto { TaskToken = System.Guid.NewGuid().ToString("N"), ActivityType = activityType, Input = input };
        }

        public static void AssignTaskToWorkers(AmazonMessageDto message)
        {
            Tasks.Enqueue(message);
        }

        public static void PauseRequest(string taskToken, object waitingOn)
        {
            if (!string.IsNullOrEmpty(taskToken))
                Paused[taskToken] = waitingOn;
        }
    }
}
