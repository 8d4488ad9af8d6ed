// Stand-in for the framework's permission check.
namespace Microsoft.AspNetCore.Authorization;

public static class AuthorizationServiceExtensions
{
    public static async Task<bool> IsGrantedAsync(this IAuthorizationService service, string permission) =>
        (await service.AuthorizeAsync(new HttpContextAccessor().HttpContext!.User, permission)).Succeeded;
}
