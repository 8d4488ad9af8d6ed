// Stand-in for the sign-in service: every request is the user CurrentUser:Name, granted the
// comma-separated permissions of CurrentUser:Permissions, each a role of its own name.
using System.Security.Claims;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Ixtetor.Vcp.Security;

public class ConfiguredUserHandler(IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder, IConfiguration configuration)
    : AuthenticationHandler<AuthenticationSchemeOptions>(options, logger, encoder)
{
    protected override Task<AuthenticateResult> HandleAuthenticateAsync()
    {
        var claims = (configuration["CurrentUser:Permissions"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries)
            .Select(permission => new Claim(ClaimTypes.Role, permission))
            .Append(new Claim(ClaimTypes.Name, configuration["CurrentUser:Name"] ?? ""));
        var principal = new ClaimsPrincipal(new ClaimsIdentity(claims, Scheme.Name));
        return Task.FromResult(AuthenticateResult.Success(new AuthenticationTicket(principal, Scheme.Name)));
    }
}
