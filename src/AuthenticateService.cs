/*
 * Issues and checks login tokens for SOAP clients. Authenticate checks a name and password with
 * forms authentication. On success it stores a new Guid, the caller's host address and a principal
 * in a static LoginTokens table that every instance shares. Later calls send that Guid in a
 * TokenHeader and are accepted only from the same host address. Logout removes the entry after the
 * same check.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.Services;
using System.Net;
using System.Security.Principal;
using System.Diagnostics;
using TalleTo.EnterpriseDev.NorthwindObjects;
using System.Web.Services.Protocols;

[WebService(Namespace = "http://www.talleto.example/EnterpriseDev")]
public class AuthenticateService : System.Web.Services.WebService
{
    /// <summary>
    /// Static, so tokens outlive the per-request service instance and are visible to every caller
    /// until a Logout removes them.
    /// </summary>
    private static LoginTokens loginTokens = new LoginTokens();

    public TokenHeader Token;

    public AuthenticateService()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
    }

    protected override void Dispose(bool disposing)
    {
    }

    [WebMethod]
    public Guid Authenticate(string name, string password)
    {
        if(FormsAuthentication.Authenticate(name, password))
        {
            Guid newGuid = Guid.NewGuid();
            // The principal is built with a null role array, so IsInRole on it returns false for
            // any role.
            UserLoginInfo newUserLoginInfo = new UserLoginInfo(newGuid, Context.Request.UserHostAddress, new GenericPrincipal(new GenericIdentity(name), null));
            loginTokens.Add(newUserLoginInfo);

            return newGuid;
        }
        else
        {
            // A failed credential check stores no token and reaches the client as a fault built by
            // SoapUtility.WrapException with the request URL.
            throw SoapUtility.WrapException(new WebException("User not authenticated."), Context.Request.Url);
        }
    }

    [WebMethod]
    [SoapHeader("Token", Direction=SoapHeaderDirection.In)]
    public void ValidateLoginToken()
    {
        try
        {
            // For a Guid absent from the table the indexer returns null, so reading Host throws
            // and the catch below turns it into the unknown-user fault. A request without the
            // header fails the same way, because Token is null.
            if (Context.Request.UserHostAddress != loginTokens[Token.InnerToken].Host)
            {
                throw new WebException("Host mismatch.");
            }
        }
        catch
        {
            // Every failure in the try, including the host mismatch thrown just above, reaches the
            // client as this one message.
            throw SoapUtility.WrapException(new WebException("Unknown user or user not logged in."), Context.Request.Url);
        }
    }

    /// <summary>
    /// Does the same check as the header-based overload, for other services that supply the token
    /// and host themselves. A host-mismatch fault thrown inside is also replaced by the
    /// unknown-user fault.
    /// </summary>
    internal void ValidateLoginToken(Guid token, string hostInfo)
    {
        try
        {
            if (hostInfo != loginTokens[token].Host)
            {
                throw SoapUtility.WrapException(new WebException("Host mismatch."), Context.Request.Url);
            }
        }
        catch
        {
            throw SoapUtility.WrapException(new WebException("Unknown user or user not logged in."), Context.Request.Url);
        }
    }

    internal IPrincipal GetUser(Guid token)
    {
        try
        {
            // An unknown token gives null from the indexer, so reading User throws and the catch
            // rewraps it.
            return loginTokens[token].User;
        }
        catch
        {
            throw SoapUtility.WrapException(new WebException("Unknown user or user not logged in."), Context.Request.Url);
        }
    }

    internal void Logout(Guid token, string hostInfo)
    {
        // Validating first stops one host from ending a session that was opened from another.
        ValidateLoginToken(token, hostInfo);
        loginTokens.Remove(token);
    }

    [WebMethod]
    [SoapHeader("Token", Direction = SoapHeaderDirection.In)]
    public void Logout()
    {
        ValidateLoginToken();
        loginTokens.Remove(Token.InnerToken);
    }
}

/// <summary>
/// A table of UserLoginInfo keyed by Guid. Add and Remove lock the inner hashtable's SyncRoot. The
/// indexer reads without the lock and returns null for a key that is absent.
/// </summary>
public class LoginTokens : System.Collections.DictionaryBase
{
    public void Add(UserLoginInfo newUserLoginInfo)
    {
        lock (InnerHashtable.SyncRoot) Dictionary.Add(newUserLoginInfo.Token, newUserLoginInfo);
    }

    public void Remove(Guid loginToken)
    {
        lock (InnerHashtable.SyncRoot) Dictionary.Remove(loginToken);
    }

    public UserLoginInfo this[Guid loginToken]
    {
        get { return (UserLoginInfo)Dictionary[loginToken]; }
    }
}

/// <summary>
/// SOAP header that clients fill with the Guid returned by Authenticate.
/// </summary>
public class TokenHeader : SoapHeader
{
    public Guid InnerToken;
}

/// <summary>
/// Read-only record of one login: its token, the host address taken at login time, and the
/// principal.
/// </summary>
public class UserLoginInfo
{
    private Guid token;
    private string host;
    private IPrincipal user;

    public Guid Token
    {
        get { return token; }
    }

    public string Host
    {
        get { return host; }
    }

    public IPrincipal User
    {
        get { return user; }
    }

    private UserLoginInfo()
    {
    }

    public UserLoginInfo(Guid newToken, string newHost, IPrincipal newUser)
    {
        token = newToken;
        host = newHost;
        user = newUser;
    }
}
