-- Makes the local MariaDB answer as the SQL Server that VNDBScripter expects. Applied by stubs/mariadb.sh; runs again without error.
SET GLOBAL sql_mode = 'MSSQL';
CREATE USER IF NOT EXISTS 'sa'@'localhost';
GRANT ALL PRIVILEGES ON *.* TO 'sa'@'localhost' WITH GRANT OPTION;
-- the password is the default that VNDBScripter.CEN_PASSWORD() falls back to
CREATE USER IF NOT EXISTS 'censusapplication'@'localhost' IDENTIFIED BY '<default-password>';
GRANT CREATE, INSERT ON *.* TO 'censusapplication'@'localhost';
CREATE DATABASE IF NOT EXISTS sys;
CREATE OR REPLACE VIEW sys.databases AS SELECT SCHEMA_NAME AS Name FROM information_schema.SCHEMATA;
