// Stand-in for ASP.NET Identity, which no registry serves: the user's id is the name of the forms identity.
using System.Security.Principal;

namespace Microsoft.AspNet.Identity
{
    public static class IdentityExtensions
    {
        public static string GetUserId(this IIdentity identity)
        {
            return identity.IsAuthenticated ? identity.Name : null;
        }
    }
}
