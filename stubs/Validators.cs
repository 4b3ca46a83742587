// Stand-in for the validator compatibility sample (Sample.Web.UI.Compatibility), which let the
// validators work inside an UpdatePanel. ASP.NET's own validators do that now, so these only derive from them.
namespace Sample.Web.UI.Compatibility
{
    public class RequiredFieldValidator : System.Web.UI.WebControls.RequiredFieldValidator
    {
    }

    public class RegularExpressionValidator : System.Web.UI.WebControls.RegularExpressionValidator
    {
    }
}
