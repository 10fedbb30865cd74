/*
 * Base for API integrations that keeps the tenant settings given at construction and a shared JSON
 * setup that writes property names in camelCase for subclasses.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using GALREVAN.Framework.MvcModules;

namespace GALREVAN.PortalApisIntegrations.Common;

public class BaseApisIntegration
{
    protected readonly TenantSettings _tenantSetting;

    protected readonly JsonSerializerSettings _jsonSerializerSettings;

    public BaseApisIntegration(TenantSettings tenantSetting)
    {
        // Built once per instance so each subclass serializes with the same naming.
        _jsonSerializerSettings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };

        _tenantSetting = tenantSetting;
    }
}
