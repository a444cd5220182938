// Creates the login and the database user the programs connect with (BCLDB.ini DBUser, DBPassword).
// {0} database name, {5} user, {6} password.
CREATE LOGIN [{5}] WITH PASSWORD = N'{6}', DEFAULT_DATABASE = [{0}];
GO
USE [{0}];
GO
CREATE USER [{5}] FOR LOGIN [{5}];
ALTER ROLE [db_datareader] ADD MEMBER [{5}];
ALTER ROLE [db_datawriter] ADD MEMBER [{5}];
GO
