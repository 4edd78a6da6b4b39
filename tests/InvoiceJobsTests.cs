/*
 * Exercises GetReportRow and ApiCalls over real HTTP against the Economic server, which the static
 * constructor starts in this process and publishes in ECONOMIC_API_URL before any test runs. The
 * tests cover paging and linked documents, ContinueOnError, and the status text carried by
 * failures.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using TALDAVIO.EconomicAPI.API;
using TALDAVIO.EconomicAPI.Activities;
using TALDAVIO.EconomicAPI.Models;
using Xunit;

/// <summary>
/// Runs against the stand-in REST server, started once on a free loopback port with pages of two.
/// </summary>
public class InvoiceJobsTests
{
    static readonly string Url;

    static InvoiceJobsTests()
    {
        // Port 0 makes the OS choose a free port; the listener is stopped again so the server can
        // bind it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/";
        listener.Stop();
        var main = Assembly.Load("Economic").EntryPoint;
        // Main blocks in app.Run, so it stays on a pool thread; the arguments become
        // configuration, setting the listen address and a page size of two.
        Task.Run(() => main.Invoke(null, new object[] { new[] { "--urls", url, "--MaxPageSize", "2" } }));
        using (var client = new HttpClient())
            while (true)
                try { client.GetAsync(url).Wait(); break; } catch (AggregateException) { Thread.Sleep(100); }
        Environment.SetEnvironmentVariable("ECONOMIC_API_URL", Url = url);
    }

    static IDictionary<string, object> Invoke(params (string, object)[] inputs) =>
        WorkflowInvoker.Invoke(new GetReportRow(), inputs.ToDictionary(i => i.Item1, i => i.Item2));

    [Fact]
    public void GetReportRowReadsEveryUnpaidInvoiceOfEveryPage()
    {
        var invoices = ((Invoices)Invoke(("AgreementGrantToken", "demo"), ("AppSecretToken", "demo"))["Invoices"]).CollectionOfInvoices;
        // With two per page, four invoices need two pages: after page 0, (0+1)*2 < 4 yields a
        // nextPage link, and after page 1, (1+1)*2 = 4 does not.
        Assert.Equal(new long[] { 1003, 1002, 1001, 1004 }, invoices.Select(i => i.BookedInvoiceNumber));
        Assert.All(invoices, i => Assert.Equal(i.Customer.CustomerNumber, i.CustomerSelf.CustomerNumber));
        Assert.All(invoices, i => Assert.Equal(i.CustomerSelf.Contacts, i.Contacts.Self));
        var first = invoices.Single(i => i.BookedInvoiceNumber == 1001);
        Assert.Equal((1000.5, 0.37, "+45 33 12 34 56", 2), (first.NetAmount, first.RoundingAmount, first.CustomerSelf.TelephoneAndFaxNumber, first.Contacts.Collection.Length));
        Assert.Equal((2501.12, 2501.12), (first.CustomerSelf.Balance, first.CustomerSelf.DueAmount));
    }

    [Fact]
    public void ContinueOnErrorDecidesWhetherAFailureStopsTheWorkflow()
    {
        // Assert.Throws matches the exact type, so the 401 must reach the caller as a plain
        // Exception whose message is the reason phrase.
        Assert.Equal("Unauthorized", Assert.Throws<Exception>(() => Invoke(("AgreementGrantToken", "demo"), ("AppSecretToken", "wrong"))).Message);
        // With ContinueOnError the fault is dropped before the output action runs, so Invoices
        // stays unset and comes back null.
        Assert.Null(Invoke(("AgreementGrantToken", "demo"), ("AppSecretToken", "wrong"), ("ContinueOnError", true))["Invoices"]);
        Assert.Throws<ArgumentException>(() => Invoke(("AgreementGrantToken", "demo")));
    }

    [Fact]
    public async Task ApiCallsReadsCustomersAndTheirContactsByLink()
    {
        var api = new ApiCalls("demo", "demo");
        var refused = new ApiCalls("demo", "wrong");
        var customer = await api.GetCustomer(new Uri(Url + "customers/2"));
        Assert.Equal("Havnens Kaffe I/S", customer.Name);
        Assert.Equal("Sofie Lund", (await api.GetContactsOnCustomer(customer.Contacts)).Collection.Single().Name);
        Assert.Equal("Not Found", (await Assert.ThrowsAsync<Exception>(() => api.GetCustomer(new Uri(Url + "customers/9")))).Message);
        Assert.Equal("Unauthorized", (await Assert.ThrowsAsync<Exception>(() => refused.GetCustomer(new Uri(Url + "customers/2")))).Message);
    }
}
