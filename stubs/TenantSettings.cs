// Stand-in for TenantSettings of the maker's framework package, which no registry serves.
// No member of it is read here.
namespace GALREVAN.Framework.MvcModules;

public class TenantSettings
{
}
