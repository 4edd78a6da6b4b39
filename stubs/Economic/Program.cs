// Stand-in for the bookkeeping service's REST API that ApiCalls reads, which cannot be reached here:
// it serves the customers, their contacts and the booked invoices of a data file, paged, sorted and
// linked, to requests that carry the accepted tokens.
using System.Text.Json.Nodes;

var app = WebApplication.Create(args);
var config = app.Configuration;
var data = JsonNode.Parse(File.ReadAllText(config["Data"] ?? Path.Combine(AppContext.BaseDirectory, "data.json")));
var maxPageSize = int.Parse(config["MaxPageSize"] ?? "1000");

app.Use(async (context, next) =>
{
    if (context.Request.Headers["X-AgreementGrantToken"] != (config["AgreementGrantToken"] ?? "demo")
        || context.Request.Headers["X-AppSecretToken"] != (config["AppSecretToken"] ?? "demo"))
        context.Response.StatusCode = StatusCodes.Status401Unauthorized;
    else
        await next();
});

string Root(HttpRequest request) => $"{request.Scheme}://{request.Host}";

JsonNode Field(JsonNode node, string path)
{
    foreach (var name in path.Split('.'))
        node = (node as JsonObject)?.FirstOrDefault(p => p.Key.Equals(name, StringComparison.OrdinalIgnoreCase)).Value;
    return node;
}

(double?, string) SortKey(JsonNode value) =>
    (value?.GetValueKind() == System.Text.Json.JsonValueKind.Number ? value.GetValue<double>() : null, value?.ToString());

app.MapGet("/invoices/unpaid", (HttpRequest request, string sort = null, int skippages = 0, int? pagesize = null) =>
{
    var size = Math.Min(pagesize ?? maxPageSize, maxPageSize);
    var unpaid = data["invoices"].AsArray().Where(i => i["remainder"]?.GetValue<double>() != 0);
    if (!string.IsNullOrEmpty(sort))
        unpaid = sort.StartsWith('-')
            ? unpaid.OrderByDescending(i => SortKey(Field(i, sort[1..])))
            : unpaid.OrderBy(i => SortKey(Field(i, sort)));
    var all = unpaid.ToList();
    var page = new JsonArray();
    foreach (var invoice in all.Skip(skippages * size).Take(size))
    {
        var copy = invoice.DeepClone();
        copy["customer"]["self"] = $"{Root(request)}/customers/{copy["customer"]["customerNumber"]}";
        page.Add(copy);
    }
    var pagination = new JsonObject();
    if ((skippages + 1) * size < all.Count)
        pagination["nextPage"] = $"{Root(request)}{request.Path}?sort={sort}&skippages={skippages + 1}&pagesize={size}";
    return Results.Json(new JsonObject { ["collection"] = page, ["pagination"] = pagination, ["self"] = $"{Root(request)}{request.Path}{request.QueryString}" });
});

JsonNode FindCustomer(int number) =>
    data["customers"].AsArray().FirstOrDefault(c => c["customerNumber"].GetValue<int>() == number);

app.MapGet("/customers/{number:int}", (HttpRequest request, int number) =>
{
    if (FindCustomer(number)?.DeepClone() is not JsonObject customer)
        return Results.NotFound();
    customer["contacts"] = $"{Root(request)}/customers/{number}/contacts";
    customer["self"] = $"{Root(request)}/customers/{number}";
    return Results.Json(customer);
});

app.MapGet("/customers/{number:int}/contacts", (HttpRequest request, int number) =>
    FindCustomer(number) is JsonNode customer
        ? Results.Json(new JsonObject { ["collection"] = customer["contacts"]?.DeepClone() ?? new JsonArray(), ["self"] = $"{Root(request)}{request.Path}" })
        : Results.NotFound());

app.Run();
