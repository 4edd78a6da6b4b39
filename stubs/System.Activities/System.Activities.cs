// Stand-in for the workflow runtime System.Activities (Windows Workflow Foundation) that the robot
// loads the activity into; no registry serves it here. It holds only the members this project
// calls, and the host's entry point WorkflowInvoker.Invoke.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace System.Activities
{
    public abstract class Argument
    {
    }

    public sealed class InArgument<T> : Argument
    {
        public T Get(ActivityContext context) => context.Values.TryGetValue(this, out var value) ? (T)value : default;
    }

    public sealed class OutArgument<T> : Argument
    {
        public void Set(ActivityContext context, T value) => context.Values[this] = value;
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RequiredArgumentAttribute : Attribute
    {
    }

    public sealed class CodeActivityMetadata
    {
        internal readonly Dictionary<PropertyInfo, Argument> Arguments = new Dictionary<PropertyInfo, Argument>();
    }

    public class ActivityContext
    {
        internal readonly Dictionary<Argument, object> Values = new Dictionary<Argument, object>();

        public WorkflowDataContext DataContext { get; internal set; }
    }

    public sealed class AsyncCodeActivityContext : ActivityContext
    {
        public object UserState { get; set; }
    }

    /// <summary>
    /// The workflow's arguments as properties by name, read from and written to the running context.
    /// </summary>
    public sealed class WorkflowDataContext : CustomTypeDescriptor
    {
        readonly PropertyDescriptorCollection properties;

        internal WorkflowDataContext(ActivityContext context, IEnumerable<KeyValuePair<PropertyInfo, Argument>> arguments)
        {
            properties = new PropertyDescriptorCollection(arguments.Select(a => new ArgumentDescriptor(a.Key.Name, a.Value, context)).ToArray());
        }

        public override PropertyDescriptorCollection GetProperties() => properties;

        sealed class ArgumentDescriptor : PropertyDescriptor
        {
            readonly Argument argument;
            readonly ActivityContext context;

            public ArgumentDescriptor(string name, Argument argument, ActivityContext context) : base(name, null)
            {
                this.argument = argument;
                this.context = context;
            }

            public override Type ComponentType => typeof(WorkflowDataContext);
            public override bool IsReadOnly => false;
            public override Type PropertyType => argument.GetType().GetGenericArguments()[0];
            public override bool CanResetValue(object component) => false;
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) => false;
            public override object GetValue(object component) => context.Values.TryGetValue(argument, out var value) ? value : null;
            public override void SetValue(object component, object value) => context.Values[argument] = value;
        }
    }

    public abstract class AsyncCodeActivity
    {
        /// <summary>
        /// Registers every argument property, giving one that is left unset an argument of its own.
        /// </summary>
        protected virtual void CacheMetadata(CodeActivityMetadata metadata)
        {
            foreach (var property in GetType().GetProperties().Where(p => typeof(Argument).IsAssignableFrom(p.PropertyType)))
            {
                if (property.GetValue(this) == null)
                    property.SetValue(this, Activator.CreateInstance(property.PropertyType));
                metadata.Arguments[property] = (Argument)property.GetValue(this);
            }
        }

        protected abstract IAsyncResult BeginExecute(AsyncCodeActivityContext context, AsyncCallback callback, object state);

        protected abstract void EndExecute(AsyncCodeActivityContext context, IAsyncResult result);

        internal IDictionary<string, object> Run(IDictionary<string, object> inputs)
        {
            var metadata = new CodeActivityMetadata();
            CacheMetadata(metadata);
            var context = new AsyncCodeActivityContext();
            context.DataContext = new WorkflowDataContext(context, metadata.Arguments);
            var outArguments = metadata.Arguments.Where(a => a.Value.GetType().GetGenericTypeDefinition() == typeof(OutArgument<>)).ToList();
            foreach (var argument in metadata.Arguments.Except(outArguments))
            {
                // Inputs whose names match no argument are skipped here, unlike WorkflowInvoker in
                // Workflow Foundation, which throws an ArgumentException for such keys.
                if (inputs.TryGetValue(argument.Key.Name, out var value))
                    context.Values[argument.Value] = value;
                else if (argument.Key.IsDefined(typeof(RequiredArgumentAttribute)))
                    throw new ArgumentException($"Value for a required activity argument '{argument.Key.Name}' was not supplied.");
            }
            using (var done = new ManualResetEventSlim())
            {
                var result = BeginExecute(context, _ => done.Set(), null);
                done.Wait();
                EndExecute(context, result);
            }
            return outArguments.ToDictionary(a => a.Key.Name, a => context.Values.TryGetValue(a.Value, out var value) ? value : null);
        }
    }

    public static class WorkflowInvoker
    {
        /// <summary>
        /// Binds the inputs to the activity's In arguments by name, runs it and returns its Out
        /// arguments by name.
        /// </summary>
        public static IDictionary<string, object> Invoke(AsyncCodeActivity activity, IDictionary<string, object> inputs) => activity.Run(inputs);
    }
}
