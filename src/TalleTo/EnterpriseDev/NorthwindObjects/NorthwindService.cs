/*
 * Both query methods hand SQL to one generic reader, which builds a connection and command through
 * the provider and connection string configured under "Northwind", runs the query, and creates one
 * object per row by copying each column into the public field of the same name. GetOrderDetail
 * binds the order number as @OrderID, and GetAllOrders passes null so no parameter is added.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Reflection;
using TalleTo.EnterpriseDev.NorthwindEntities;
using TalleTo.EnterpriseDev.NorthwindInterfaces;

namespace TalleTo.EnterpriseDev.NorthwindObjects
{
    /// <summary>
    /// Reads Northwind through the provider of the "Northwind" connection string.
    /// </summary>
    public class NorthwindService : INorthwindService
    {
        public Order[] GetAllOrders()
        {
            return Read<Order>("SELECT * FROM Orders", null);
        }

        public OrderDetail[] GetOrderDetail(int orderID)
        {
            return Read<OrderDetail>("SELECT * FROM [Order Details] WHERE OrderID = @OrderID", orderID);
        }

        private static T[] Read<T>(string sql, object orderID) where T : new()
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["Northwind"];
            DbProviderFactory factory = DbProviderFactories.GetFactory(settings.ProviderName);
            // Each public instance field of T is looked up by name in the result row, so every
            // field needs a column of the same name.
            FieldInfo[] fields = typeof(T).GetFields();
            List<T> rows = new List<T>();
            using (DbConnection connection = factory.CreateConnection())
            using (DbCommand command = connection.CreateCommand())
            {
                connection.ConnectionString = settings.ConnectionString;
                command.CommandText = sql;
                if (orderID != null)
                {
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@OrderID";
                    parameter.Value = orderID;
                    command.Parameters.Add(parameter);
                }
                connection.Open();
                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        T row = new T();
                        foreach (FieldInfo field in fields)
                        {
                            // Convert.ChangeType converts the provider's column value to the
                            // field's declared type, such as the short Quantity field.
                            field.SetValue(row, Convert.ChangeType(reader[field.Name], field.FieldType));
                        }
                        rows.Add(row);
                    }
                }
            }
            return rows.ToArray();
        }
    }
}
