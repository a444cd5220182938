// Creates the tables of the BCL database: cost transfers (CostMove) and cost contacts (CostPerson).
// {0} database name.
USE [{0}];
GO
CREATE TABLE [dbo].[CostMove]
(
    [DepartmentName] NVARCHAR(100) NOT NULL,
    [DestinationNumber] VARCHAR(7) NOT NULL,
    [CostCenterNumber] VARCHAR(4) NOT NULL,
    [Disable] BIT NOT NULL
);
CREATE TABLE [dbo].[CostPerson]
(
    [DepartmentName] NVARCHAR(100) NOT NULL,
    [PersonName] NVARCHAR(100) NOT NULL,
    [MailAddr] NVARCHAR(256) NOT NULL
);
GO
