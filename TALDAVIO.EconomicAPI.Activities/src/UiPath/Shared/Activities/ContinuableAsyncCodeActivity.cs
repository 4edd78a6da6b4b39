/*
 * Adapts a task-returning ExecuteAsync to the Begin/End pattern: BeginExecute hands back the task
 * itself as the IAsyncResult and calls the callback once it completes, and EndExecute then applies
 * the action the task produced to the context, or drops a fault when ContinueOnError is true.
 */
using System;
using System.Activities;
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Shared.Activities
{
    /// <summary>
    /// Runs ExecuteAsync as the activity's asynchronous work; a failure reaches the workflow unless
    /// ContinueOnError is set.
    /// </summary>
    public abstract class ContinuableAsyncCodeActivity : AsyncCodeActivity
    {
        public abstract InArgument<bool> ContinueOnError { get; set; }

        protected abstract Task<Action<AsyncCodeActivityContext>> ExecuteAsync(AsyncCodeActivityContext context, CancellationToken cancellationToken);

        protected override IAsyncResult BeginExecute(AsyncCodeActivityContext context, AsyncCallback callback, object state)
        {
            var task = ExecuteAsync(context, CancellationToken.None);
            task.ContinueWith(t => callback?.Invoke(t));
            return task;
        }

        protected override void EndExecute(AsyncCodeActivityContext context, IAsyncResult result)
        {
            var task = (Task<Action<AsyncCodeActivityContext>>)result;
            if (task.IsFaulted && ContinueOnError.Get(context))
                return;
            // GetResult rethrows the task's own exception rather than an AggregateException.
            task.GetAwaiter().GetResult()(context);
        }
    }
}
