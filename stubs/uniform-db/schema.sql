-- Stand-in for the database of the planning system the connector is installed against
-- (sqlite3 dialect): only the tables and columns the code reads and writes.
-- Make a database: sqlite3 uniform.db < schema.sql && sqlite3 uniform.db < seed.sql

-- site information: the installed version
CREATE TABLE SCSITEINFO (VERSID TEXT NOT NULL);

-- module licences: MLEVEL '1' is a module in tabbed mode
CREATE TABLE SCMLICENCE (SUBSYS TEXT PRIMARY KEY, MLEVEL TEXT NOT NULL);

-- counters: the last value handed out under each name
CREATE TABLE SCCOUNTER (CTRNAME TEXT PRIMARY KEY, CTRVAL INTEGER NOT NULL);
