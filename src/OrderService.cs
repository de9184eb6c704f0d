/*
 * Returns Northwind orders as JSON strings to callers that hold a login token. Each web method
 * first runs Authenticate from ServiceBase, which rejects an unknown or foreign-host token with a
 * fault. Only then does it query the INorthwindService obtained from ServiceFactory and serialize
 * the returned array with a JSON EntitySerializer.
 */
using System.Web;
using System.Web.Security;
using System.Security.Principal;
using System.Web.Services;
using TalleTo.EnterpriseDev.NorthwindObjects;
using TalleTo.EnterpriseDev.NorthwindEntities;
using TalleTo.EnterpriseDev.NorthwindInterfaces;
using System.Web.Services.Protocols;
using NBear.Common;

[WebService(Namespace = "http://www.talleto.example/EnterpriseDev")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
public class OrderService : ServiceBase 
{
    INorthwindService service = ServiceFactory.GetService<INorthwindService>();
    EntitySerializer es = new EntitySerializer(EntitySerializeType.Json);

    public OrderService() 
    {
    }

    [WebMethod, SoapHeader("Token", Direction = SoapHeaderDirection.In)]
    public string GetAllOrders()
    {
        Authenticate();
        return es.SerializeArray(service.GetAllOrders());
    }

    [WebMethod, SoapHeader("Token", Direction = SoapHeaderDirection.In)]
    public string GetOrderDetail(int orderID)
    {
        Authenticate();
        return es.SerializeArray(service.GetOrderDetail(orderID));
    }

}
