/*
 * Tests the shared integration code. The base class's JSON settings write camel-case names. The
 * retry wrapper repeats a 500 or 502 once but does not retry a 404 or a timeout. The two helpers
 * accept only code 200 and drop only null properties. HttpTest intercepts Flurl calls within each
 * using block.
 */
using Flurl.Http;
using Flurl.Http.Testing;
using GALREVAN.Framework.ApiUtils.Responses;
using GALREVAN.Framework.MvcModules;
using Newtonsoft.Json;
using Xunit;

namespace GALREVAN.PortalApisIntegrations.Common.Tests;

public class CommonTests
{
    /// <summary>
    /// Derives from the base so Serialize can use its inherited _jsonSerializerSettings.
    /// </summary>
    class Connector : BaseApisIntegration
    {
        public Connector() : base(new TenantSettings()) { }

        public string Serialize(object value) => JsonConvert.SerializeObject(value, _jsonSerializerSettings);
    }

    [Fact]
    public void BaseApisIntegration_SerializesCamelCase()
    {
        Assert.Equal("{\"tenantId\":7}", new Connector().Serialize(new { TenantId = 7 }));
    }

    /// <summary>
    /// A factory rather than a task, so every attempt starts a new GET.
    /// </summary>
    static readonly Func<Task<string>> Get = () => "http://api.test/x".GetStringAsync();

    [Fact]
    public async Task FlurlRetry_RetriesOnceOnlyOnListedStatuses()
    {
        using (var test = new HttpTest())
        {
            // Queued responses are served in order: a 500 on the first attempt, then a 200 on the
            // retry.
            test.RespondWith("down", 500).RespondWith("ok", 200);
            Assert.Equal("ok", await FlurlRetry.ExecuteAsync(Get));
            test.ShouldHaveMadeACall().Times(2);
        }

        using (var test = new HttpTest())
        {
            // Both attempts get 502, so the second failure surfaces, through the extension-method
            // form.
            test.RespondWith("", 502).RespondWith("", 502);
            var ex = await Assert.ThrowsAsync<FlurlHttpException>(() => Get.ExecuteAsyncWithRetryAsync());
            Assert.Equal(502, ex.StatusCode);
            test.ShouldHaveMadeACall().Times(2);
        }

        using (var test = new HttpTest())
        {
            test.RespondWith("", 404);
            await Assert.ThrowsAsync<FlurlHttpException>(() => FlurlRetry.ExecuteAsync(Get));
            test.ShouldHaveMadeACall().Times(1);
        }

        using (var test = new HttpTest())
        {
            // A timeout throws a FlurlHttpException subtype, hence ThrowsAnyAsync.
            test.SimulateTimeout();
            await Assert.ThrowsAnyAsync<FlurlHttpException>(() => FlurlRetry.ExecuteAsync(Get));
            test.ShouldHaveMadeACall().Times(1);
        }
    }

    [Fact]
    public void CheckResponseSuccess_OnlyCode200()
    {
        Assert.False(Helpers.CheckResponseSuccess(null));
        Assert.False(Helpers.CheckResponseSuccess(new Response { Code = 500 }));
        Assert.True(Helpers.CheckResponseSuccess(new Response { Code = 200 }));
    }

    [Fact]
    public void GetNonNullPropertiesValues_DropsOnlyNulls()
    {
        // 0 and false are defaults but not null, so they are kept.
        var values = Helpers.GetNonNullPropertiesValues(new { Name = (string)null, Count = 0, Active = false });
        Assert.Equal(new Dictionary<string, object> { ["Count"] = 0, ["Active"] = false }, values);
    }
}
