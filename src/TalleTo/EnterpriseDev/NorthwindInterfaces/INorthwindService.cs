/*
 * Declares reading every order and the detail rows of one order.
 */
using TalleTo.EnterpriseDev.NorthwindEntities;

namespace TalleTo.EnterpriseDev.NorthwindInterfaces
{
    public interface INorthwindService
    {
        Order[] GetAllOrders();
        OrderDetail[] GetOrderDetail(int orderID);
    }
}
