/*
 * Checks that GetReportRow's designer texts resolve to resource values through TypeDescriptor. It
 * also checks that an activity built on BaseChildActivity can read an In argument by name and
 * carry state from BeginExecute to EndExecute.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using TALDAVIO.EconomicAPI.Activities;
using UiPath.Shared.Activities.Contracts;
using Xunit;

public class ActivitiesTests
{
    [Fact]
    public void DesignerTextsComeFromTheResources()
    {
        var attributes = TypeDescriptor.GetAttributes(typeof(GetReportRow));
        Assert.Equal("Get Report Row", ((DisplayNameAttribute)attributes[typeof(DisplayNameAttribute)]).DisplayName);
        Assert.StartsWith("Gets every unpaid invoice", ((DescriptionAttribute)attributes[typeof(DescriptionAttribute)]).Description);
        var properties = TypeDescriptor.GetProperties(typeof(GetReportRow));
        // PropertyDescriptor.Category comes from CategoryAttribute.Category, which asks
        // GetLocalizedString for the text and keeps the given string when that returns null.
        Assert.Equal(("Continue On Error", "Common"), (properties["ContinueOnError"].DisplayName, properties["ContinueOnError"].Category));
        Assert.Equal(("Invoices", "Output"), (properties["Invoices"].DisplayName, properties["Invoices"].Category));
        Assert.Equal("Options", properties["AppSecretToken"].Category);
    }

    class ChildActivity : AsyncCodeActivity
    {
        readonly BaseChildActivity helper = new BaseChildActivity();

        public InArgument<string> Name { get; set; }

        public OutArgument<string> Result { get; set; }

        protected override IAsyncResult BeginExecute(AsyncCodeActivityContext context, AsyncCallback callback, object state)
        {
            // Name is requested by its property name, the same key the test below supplies as
            // input.
            helper.SetToUserState(context, new List<string> { helper.GetFromContext<string>(context, "Name") });
            var task = Task.CompletedTask;
            // Calling back before returning leaves the stub's wait in Run already signalled, so
            // EndExecute follows at once.
            callback(task);
            return task;
        }

        protected override void EndExecute(AsyncCodeActivityContext context, IAsyncResult result)
        {
            // The user state holds a List<string>, so reading it as a string is expected to give
            // null rather than throw.
            Assert.Null(helper.GetFromUserState<string>(context));
            Result.Set(context, helper.GetFromUserState<List<string>>(context)[0]);
        }
    }

    [Fact]
    public void ChildActivityKeepsStateAndReadsArgumentsByName()
    {
        var outputs = WorkflowInvoker.Invoke(new ChildActivity(), new Dictionary<string, object> { ["Name"] = "robot" });
        Assert.Equal("robot", outputs["Result"]);
    }
}
