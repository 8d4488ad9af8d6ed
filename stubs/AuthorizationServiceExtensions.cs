// Stand-in for the framework's permission check, for the current user.
using Microsoft.AspNetCore.Http;

namespace Microsoft.AspNetCore.Authorization;

public static class AuthorizationServiceExtensions
{
    public static async Task<bool> IsGrantedAsync(this IAuthorizationService authorizationService, string policyName) =>
        (await authorizationService.AuthorizeAsync(new HttpContextAccessor().HttpContext!.User, policyName)).Succeeded;
}
