-- The back end's database on SQLite (standing in for SQL Server): the tables and columns that EF6
-- expects for DbContextAPI, with the declared types System.Data.SQLite maps to Guid, bool, int,
-- double and DateTime. The start script loads it into App_Data/ObveTro.db when that file is missing.
-- WAL: a reader left open by the raw ADO.NET code (Security.ValidateEmployee) does not block writers.
PRAGMA journal_mode=WAL;
CREATE TABLE Products (ProductId uniqueidentifier NOT NULL PRIMARY KEY, Name nvarchar(100) NOT NULL,
  Width int NOT NULL, Height int NOT NULL, Depth int NOT NULL, Weight int NOT NULL, UnitPrice float NOT NULL,
  Refrigerated bit NOT NULL, Active bit NOT NULL);
CREATE TABLE Stores (StoreId uniqueidentifier NOT NULL PRIMARY KEY, Name nvarchar(70) NOT NULL,
  Address nvarchar(100) NOT NULL, City nvarchar(30) NOT NULL, Country nvarchar(30) NOT NULL,
  Latitude nvarchar NULL, Longitude nvarchar NULL, Active bit NOT NULL);
CREATE TABLE Stocks (StoreId uniqueidentifier NOT NULL, ProductId uniqueidentifier NOT NULL, Items int NOT NULL,
  PRIMARY KEY (StoreId, ProductId));
CREATE TABLE VehicleCategories (VehicleCategoryId uniqueidentifier NOT NULL PRIMARY KEY, Name nvarchar NOT NULL,
  Active bit NOT NULL);
CREATE TABLE Vehicles (VehicleId uniqueidentifier NOT NULL PRIMARY KEY, Brand nvarchar(50) NULL,
  Model nvarchar(50) NULL, Plate nvarchar(20) NULL, Refrigerated bit NOT NULL, Active bit NOT NULL,
  MaxWidth int NOT NULL, MaxHeight int NOT NULL, MaxDepth int NOT NULL, MaxWeight int NOT NULL,
  VehicleCategoryId uniqueidentifier NOT NULL, StoreId uniqueidentifier NOT NULL);
CREATE TABLE Employees (EmployeeId uniqueidentifier NOT NULL PRIMARY KEY, Name nvarchar(50) NOT NULL,
  Surname nvarchar(70) NOT NULL, Nif nvarchar(20) NOT NULL, BirthDate datetime NOT NULL, Email nvarchar NOT NULL,
  Password nvarchar(100) NOT NULL, ActiveUser bit NOT NULL, Profile int NOT NULL);
CREATE TABLE Drivers (DriverId uniqueidentifier NOT NULL PRIMARY KEY, LicenseId nvarchar NULL, Active bit NOT NULL,
  PreferedVehicleId uniqueidentifier NULL);
CREATE TABLE DriverCategories (DriverId uniqueidentifier NOT NULL, VehicleCategoryId uniqueidentifier NOT NULL,
  PRIMARY KEY (DriverId, VehicleCategoryId));
CREATE TABLE Customers (CustomerId uniqueidentifier NOT NULL PRIMARY KEY, NifCif nvarchar NULL, Name nvarchar NULL,
  Address nvarchar NULL, City nvarchar NULL, Country nvarchar NULL, Email nvarchar NULL, Password nvarchar NULL,
  CCC nvarchar NULL, Latitude nvarchar NULL, Longitude nvarchar NULL, Active bit NOT NULL);
CREATE TABLE Carts (CartId uniqueidentifier NOT NULL PRIMARY KEY, CustomerId uniqueidentifier NOT NULL,
  ProductId uniqueidentifier NOT NULL, Quantity int NOT NULL, UnitPrice float NOT NULL);
CREATE TABLE Orders (OrderId uniqueidentifier NOT NULL PRIMARY KEY, CustomerId uniqueidentifier NOT NULL,
  Date datetime NOT NULL, EstimatedDelivery datetime NULL, Delivery datetime NULL, TotalAmount float NOT NULL,
  StoreId uniqueidentifier NULL);
CREATE TABLE OrderDetails (OrderDetailId uniqueidentifier NOT NULL PRIMARY KEY, OrderId uniqueidentifier NOT NULL,
  ProductId uniqueidentifier NOT NULL, Quantity int NOT NULL, UnitPrice float NOT NULL, StoreId uniqueidentifier NULL,
  TransportOrder_TranportOrderId uniqueidentifier NULL);
CREATE TABLE DriverVehicles (DriverVehicleId uniqueidentifier NOT NULL PRIMARY KEY, DriverId uniqueidentifier NOT NULL,
  VehicleId uniqueidentifier NOT NULL, Date datetime NOT NULL);
CREATE TABLE TransportRoutes (TransportRouteId uniqueidentifier NOT NULL PRIMARY KEY, Code int NOT NULL,
  Name nvarchar NULL, Date datetime NOT NULL, StoreId uniqueidentifier NOT NULL, VehicleId uniqueidentifier NOT NULL,
  StopNumbers int NOT NULL, Minutes int NOT NULL, Vehicle_DriverVehicleId uniqueidentifier NULL);
CREATE TABLE TransportOrders (TranportOrderId uniqueidentifier NOT NULL PRIMARY KEY, OrderId uniqueidentifier NOT NULL,
  OrderTranportType int NOT NULL, EstimatedDate datetime NULL, DeliveryDate datetime NULL,
  TransportRouteId uniqueidentifier NOT NULL, Assigned bit NOT NULL);
