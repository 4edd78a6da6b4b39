/*
 * Reads every unpaid invoice from the e-conomic REST API, one page at a time, and adds each
 * invoice's customer and that customer's contacts. The constructor sets up a single HttpClient
 * with the base address and both token headers, so every later request sends them.
 * GetUnpaidInvoices calls GetCustomer and then GetContactsOnCustomer for each invoice, then calls
 * itself for the next page. Any response that is not a success throws an Exception carrying the
 * reason phrase.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using TALDAVIO.EconomicAPI.Models;


namespace TALDAVIO.EconomicAPI.API
{
	/// <summary>
	/// Wraps the REST calls; each instance has its own client, sending its own tokens.
	/// </summary>
	public class ApiCalls
	{
		/// <summary>
		/// Shared by all calls on this instance, and the default headers set in the constructor go
		/// out with each request.
		/// </summary>
		public HttpClient ApiClient;
		
		public ApiCalls(string agreementGrantToken, string appSecretToken)
		{
			ApiClient = new HttpClient();
			// The ECONOMIC_API_URL environment variable, when set, replaces the fixed default base
			// address.
			ApiClient.BaseAddress = new Uri(Environment.GetEnvironmentVariable("ECONOMIC_API_URL") ?? "https://restapi.e-conomic.com/");
			ApiClient.DefaultRequestHeaders.Accept.Clear();
			ApiClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
			ApiClient.DefaultRequestHeaders.Add("X-AgreementGrantToken", agreementGrantToken);
			ApiClient.DefaultRequestHeaders.Add("X-AppSecretToken", appSecretToken);
		}

		/// <summary>
		/// Counter is the number of 1000-invoice pages to skip: the first call uses 0, and a page
		/// with a nextPage link recurses with 1, then 2, and so on, appending later pages after the
		/// current one.
		/// </summary>
		public async Task<Invoices> GetUnpaidInvoices(int Counter=0)
		{
			Invoices invoices = new Invoices();

			using (HttpResponseMessage response=await ApiClient.GetAsync($"/invoices/unpaid?sort=-customer.CustomerNumber&skippages={Counter}&pagesize=1000"))
			{
				if (response.IsSuccessStatusCode)
				{
					var fetchedInvoices = await response.Content.ReadAsAsync<Invoices>();

					foreach(Invoice invoice in fetchedInvoices.CollectionOfInvoices)
					{
						// Two awaited requests per invoice run one after another, so a full page
						// of 1000 invoices makes 2000 extra calls.
						invoice.CustomerSelf = await GetCustomer(invoice.Customer.Self);
						invoice.Contacts = await GetContactsOnCustomer(invoice.CustomerSelf.Contacts);
						invoices.CollectionOfInvoices.Add(invoice);
					}

					Counter++;
					if (!string.IsNullOrEmpty(fetchedInvoices.Pagination.NextPage))
					{
						Invoices restOfTheInvoices = await GetUnpaidInvoices(Counter);
						invoices.CollectionOfInvoices.AddRange(restOfTheInvoices.CollectionOfInvoices);
					}
				}
				else
				{
					throw new Exception(response.ReasonPhrase);
				}
				return invoices;
			}


		}

		public async Task<CustomerSelf> GetCustomer(Uri url)
		{
			using (HttpResponseMessage response=await ApiClient.GetAsync(url))
			{
				if (response.IsSuccessStatusCode)
				{
					return await response.Content.ReadAsAsync<CustomerSelf>();
				}
				else
				{
					throw new Exception(response.ReasonPhrase);
				}
			}
		}

		public async Task<Contacts> GetContactsOnCustomer(Uri url)
		{
			using(HttpResponseMessage response=await ApiClient.GetAsync(url))
			{
				if (response.IsSuccessStatusCode)
				{
					return await response.Content.ReadAsAsync<Contacts>();
				}
				else
				{
					throw new Exception(response.ReasonPhrase);
				}
			}

		}

	}
}
