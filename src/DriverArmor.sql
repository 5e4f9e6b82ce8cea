-- The tables of the DriverArmor database (SQL Server) that the program reads and writes.

CREATE TABLE tblLicenceKeys (
    AutoID INT IDENTITY(1,1) PRIMARY KEY,
    LKey NVARCHAR(100) NOT NULL UNIQUE,
    NumberOfPC INT NOT NULL,
    MacAddresses NVARCHAR(MAX) NULL,   -- comma-separated; NULL while no PC is registered
    Validity INT NOT NULL,             -- days from RDate
    RDate DATETIME NULL,               -- set when the first PC registers
    Status NVARCHAR(20) NOT NULL,      -- 'Valid' or 'Expired'
    FullName NVARCHAR(200) NULL,
    Email NVARCHAR(200) NULL
);

CREATE TABLE tblDriverIssue (
    AutoID INT IDENTITY(1,1) PRIMARY KEY,
    Name NVARCHAR(200) NOT NULL,
    Email NVARCHAR(200) NOT NULL,
    Driver NVARCHAR(400) NOT NULL,
    Comment NVARCHAR(MAX) NULL,
    IssueDate DATETIME NOT NULL
);

CREATE TABLE tblauthDetail (
    username NVARCHAR(100) NOT NULL,
    password NVARCHAR(100) NOT NULL
);
