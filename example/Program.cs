// The host's part: runs GetReportRow through WorkflowInvoker.Invoke with the tokens given as the
// first two arguments (and ContinueOnError as an optional third) and prints the Invoices output.
using System;
using System.Activities;
using System.Collections.Generic;
using Newtonsoft.Json;
using TALDAVIO.EconomicAPI.Activities;

var inputs = new Dictionary<string, object> { ["AgreementGrantToken"] = args[0], ["AppSecretToken"] = args[1] };
if (args.Length > 2)
    inputs["ContinueOnError"] = bool.Parse(args[2]);
try
{
    var invoices = WorkflowInvoker.Invoke(new GetReportRow(), inputs)["Invoices"];
    Console.WriteLine(invoices == null ? "No invoices." : JsonConvert.SerializeObject(invoices, Formatting.Indented));
    return 0;
}
catch (Exception exception)
{
    Console.WriteLine(exception.Message);
    return 1;
}
