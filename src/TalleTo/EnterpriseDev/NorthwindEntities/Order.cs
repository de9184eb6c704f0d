using System;

namespace TalleTo.EnterpriseDev.NorthwindEntities
{
    /// <summary>
    /// A row of Northwind's Orders table.
    /// </summary>
    public class Order
    {
        public int OrderID;
        public string CustomerID;
        public int EmployeeID;
        public DateTime OrderDate;
        public string ShipName;
        public string ShipCity;
        public string ShipCountry;
        public decimal Freight;
    }

    /// <summary>
    /// A row of Northwind's Order Details table.
    /// </summary>
    public class OrderDetail
    {
        public int OrderID;
        public int ProductID;
        public decimal UnitPrice;
        public short Quantity;
        public float Discount;
    }
}
