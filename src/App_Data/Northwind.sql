CREATE TABLE Orders (OrderID INTEGER PRIMARY KEY, CustomerID NCHAR(5), EmployeeID INT, OrderDate DATETIME,
  ShipName NVARCHAR(40), ShipCity NVARCHAR(15), ShipCountry NVARCHAR(15), Freight MONEY);
CREATE TABLE [Order Details] (OrderID INT, ProductID INT, UnitPrice MONEY, Quantity SMALLINT, Discount REAL,
  PRIMARY KEY (OrderID, ProductID));
INSERT INTO Orders VALUES
(10248, 'VINET', 5, '1996-07-04', 'Vins et alcools Chevalier', 'Reims', 'France', 32.38),
(10249, 'TOMSP', 6, '1996-07-05', 'Toms Spezialitäten', 'Münster', 'Germany', 11.61),
(10250, 'HANAR', 4, '1996-07-08', 'Hanari Carnes', 'Rio de Janeiro', 'Brazil', 65.83);
INSERT INTO [Order Details] VALUES
(10248, 11, 14, 12, 0), (10248, 42, 9.8, 10, 0), (10248, 72, 34.8, 5, 0),
(10249, 14, 18.6, 9, 0), (10249, 51, 42.4, 40, 0),
(10250, 41, 7.7, 10, 0), (10250, 51, 42.4, 35, 0.15), (10250, 65, 16.8, 15, 0.15);
