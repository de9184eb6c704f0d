using System;
using System.Web.Services.Protocols;

namespace TalleTo.EnterpriseDev.NorthwindObjects
{
    /// <summary>
    /// Turns exceptions into SOAP faults for the caller.
    /// </summary>
    public static class SoapUtility
    {
        public static SoapException WrapException(Exception ex, Uri url)
        {
            return new SoapException(ex.Message, SoapException.ServerFaultCode, url.ToString(), ex);
        }
    }
}
