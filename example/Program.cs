/*
 * Fetches the URL given as the first command-line argument and deserializes the body into a
 * Response using the base class's JSON settings. It then prints whether that response counts as
 * successful, followed by each of its non-null properties.
 */
#:project ../src/GALREVAN.PortalApisIntegrations.Common.csproj
#:property PublishAot=false
#:property Nullable=disable
using Flurl.Http;
using GALREVAN.Framework.ApiUtils.Responses;
using GALREVAN.Framework.MvcModules;
using GALREVAN.PortalApisIntegrations.Common;
using Newtonsoft.Json;

// Needs at least one argument, or args[0] throws.
var response = await new StatusConnector(new TenantSettings()).GetAsync(args[0]);
Console.WriteLine($"Success: {Helpers.CheckResponseSuccess(response)}");
foreach (var (name, value) in Helpers.GetNonNullPropertiesValues(response))
{
    Console.WriteLine($"{name}: {value}");
}

class StatusConnector : BaseApisIntegration
{
    public StatusConnector(TenantSettings tenantSetting) : base(tenantSetting) { }

    public async Task<Response> GetAsync(string url)
    {
        // Passing a lambda lets the retry wrapper issue a fresh request on each attempt.
        var body = await FlurlRetry.ExecuteAsync(() => url.GetStringAsync());
        return JsonConvert.DeserializeObject<Response>(body, _jsonSerializerSettings);
    }
}
