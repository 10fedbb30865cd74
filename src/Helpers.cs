/*
 * Static helpers that check an API response for success and map an object's non-null public
 * properties to a name-to-value dictionary.
 */
using GALREVAN.Framework.ApiUtils.Responses;

namespace GALREVAN.PortalApisIntegrations.Common;

public static class Helpers
{
    public static bool CheckResponseSuccess(Response response)
    {
        // A null response counts as failure, and only code 200 passes, so 201 returns false.
        return response != null && response.Code == 200;
    }

    public static IDictionary<string, object> GetNonNullPropertiesValues(object obj)
    {
        var asDictionary = new Dictionary<string, object>();

        var propInfos = obj.GetType().GetProperties();
        foreach (var propInfo in propInfos)
        {
            var value = propInfo.GetValue(obj, null);

            // Null values are skipped, so an object with Name "a" and Age null gives only the
            // entry Name to "a".
            if (value != null)
            {
                asDictionary.Add(propInfo.Name, value);
            }
        }

        return asDictionary;
    }
}
