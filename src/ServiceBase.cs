/*
 * Gives derived web services token-based login checks, all backed by one static
 * AuthenticateService.
 */
using System.Web;
using System.Web.Security;
using System.Security.Principal;
using System.Web.Services;
using TalleTo.EnterpriseDev.NorthwindObjects;
using System.Web.Services.Protocols;

/// <summary>
/// Common methods used by other services.
/// </summary>
public abstract class ServiceBase : WebService
{
    /// <summary>
    /// Shared by all derived services, whose tokens live in AuthenticateService's static table.
    /// </summary>
    protected static AuthenticateService authenticateService = new AuthenticateService();
    /// <summary>
    /// Set only by Authenticate. IsInRole and UserName need Authenticate to have run earlier in the
    /// same request, or currentUser is null.
    /// </summary>
    protected IPrincipal currentUser;

    public TokenHeader Token;

    protected void Authenticate()
    {
        authenticateService.ValidateLoginToken(Token.InnerToken, Context.Request.UserHostAddress);
        currentUser = authenticateService.GetUser(Token.InnerToken);
    }

    protected bool IsInRole(string role)
    {
        return currentUser.IsInRole(role);
    }

    protected string UserName
    {
        get { return currentUser.Identity.Name; }
    }

    [WebMethod, SoapHeader("Token", Direction = SoapHeaderDirection.In)]
    public void Logout()
    {
        Authenticate();
        // Authenticate above has already run the host check, and Logout repeats it before removing
        // the token.
        authenticateService.Logout(Token.InnerToken, Context.Request.UserHostAddress);
    }
}
