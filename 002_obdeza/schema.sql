-- Tables of the two databases that 002_obdeza's MySQL providers use. The file is loaded into the
-- config database (server.cuk points at it) and into each league's database (League.Credential
-- points at it); each uses its own tables, the others stay empty.

-- Config database: MySQLServerConfigDataProvider
CREATE TABLE IF NOT EXISTS League (
  League_ID     VARCHAR(36)  NOT NULL PRIMARY KEY,
  Name          VARCHAR(100) NOT NULL,
  NameShort     VARCHAR(20)  NOT NULL,
  User          VARCHAR(100) NOT NULL,
  Password      VARBINARY(255),
  AdminPassword VARBINARY(255),
  Credential    BLOB,
  MinVersion    VARCHAR(20)  NOT NULL DEFAULT '0.0.0'
);

CREATE TABLE IF NOT EXISTS Setting (
  `Key`   VARCHAR(50)  NOT NULL PRIMARY KEY,
  `Value` VARCHAR(255)
);

INSERT IGNORE INTO Setting (`Key`, `Value`) VALUES ('LatestVersion', '3.0.0');

-- League database: MySQLServerDataProvider
CREATE TABLE IF NOT EXISTS Sim (
  Sim_ID    VARCHAR(36)  NOT NULL PRIMARY KEY,
  Name      VARCHAR(100) NOT NULL,
  NameShort VARCHAR(8)   NOT NULL
);

INSERT INTO Sim (Sim_ID, Name, NameShort)
  SELECT UUID(), 'iRacing', 'iRacing' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM Sim WHERE NameShort = 'iRacing');

CREATE TABLE IF NOT EXISTS cu_Cup (
  Cup_ID  VARCHAR(36)  NOT NULL PRIMARY KEY,
  Sim_ID  VARCHAR(36)  NOT NULL,
  Name    VARCHAR(100) NOT NULL,
  relPath VARCHAR(255) NOT NULL,
  Enabled TINYINT(1)   NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS cu_Carfile (
  Carfile_ID VARCHAR(36)  NOT NULL PRIMARY KEY,
  Cup_ID     VARCHAR(36)  NOT NULL,
  Filename   VARCHAR(50)  NOT NULL,
  Size       INT          NOT NULL,
  Firstname  VARCHAR(100) NOT NULL,
  Lastname   VARCHAR(100) NOT NULL,
  Uploaded   DATETIME     NOT NULL,
  Published  TINYINT(1)   NOT NULL DEFAULT 0,
  Downloaded INT          NOT NULL DEFAULT 0,
  Data       LONGBLOB
);

CREATE TABLE IF NOT EXISTS cu_File (
  File_ID    VARCHAR(36)  NOT NULL PRIMARY KEY,
  Carfile_ID VARCHAR(36)  NOT NULL,
  Filename   VARCHAR(255) NOT NULL
);
