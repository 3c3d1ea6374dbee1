// Stand-in for SQL Server: the raw ADO.NET code in Models/Security.cs and Models/Employee.cs keeps
// its SqlConnection, SqlCommand and SqlDataReader, which these aliases point at SQLite's classes.
global using SqlConnection = System.Data.SQLite.SQLiteConnection;
global using SqlCommand = System.Data.SQLite.SQLiteCommand;
global using SqlDataReader = System.Data.SQLite.SQLiteDataReader;
