-- Tables behind TechArtDataSet and its table adapters (SQL Server).
CREATE TABLE TechArtUserNames (ID int IDENTITY(1,1) PRIMARY KEY, username nvarchar(100) NOT NULL);
CREATE TABLE TechArtLocations (ID int IDENTITY(1,1) PRIMARY KEY, location nvarchar(100) NOT NULL);
CREATE TABLE TechArtUserTypes (ID int IDENTITY(1,1) PRIMARY KEY, [type] nvarchar(100) NOT NULL);
CREATE TABLE GameProjects (ID int IDENTITY(1,1) PRIMARY KEY, projectname nvarchar(100) NOT NULL);
CREATE TABLE TechArtToolUsage (
    ID int IDENTITY(1,1) PRIMARY KEY,
    toolName nvarchar(255) NOT NULL,
    toolPath nvarchar(1024) NOT NULL,
    usernameID int NOT NULL REFERENCES TechArtUserNames (ID),
    userTypeID int NOT NULL REFERENCES TechArtUserTypes (ID),
    locationID int NOT NULL REFERENCES TechArtLocations (ID),
    projectID int NOT NULL REFERENCES GameProjects (ID),
    timeStamp datetime NOT NULL
);
