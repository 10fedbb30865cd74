// Stand-in for Response of the maker's framework package, which no registry serves.
// Only Code is read here.
namespace GALREVAN.Framework.ApiUtils.Responses;

public class Response
{
    public int Code { get; set; }
}
