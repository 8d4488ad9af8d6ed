// Stand-in for the sign-in service: each request is the configured user, granted its permissions as roles.
using System.Security.Claims;

namespace Ixtetor.Vcp.Security;

public static class ConfiguredUser
{
    public static Task SignIn(HttpContext context, RequestDelegate next)
    {
        var user = context.RequestServices.GetRequiredService<IConfiguration>().GetSection("CurrentUser");
        var claims = $"{user["Permissions"]}".Split(',').Select(permission => new Claim(ClaimTypes.Role, permission));
        context.User = new(new ClaimsIdentity(claims.Append(new(ClaimTypes.Name, $"{user["Name"]}")), "CurrentUser"));
        return next(context);
    }
}
