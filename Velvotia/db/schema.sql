-- The database of the data layer (DAL/SqlClient), for SQL Server. Column names keep the spellings
-- that the SQL uses; a column that DAL/Provider reads with a cast is NOT NULL of that type.

CREATE TABLE T_Dept (
    ID int IDENTITY(1,1) PRIMARY KEY,
    DetpName nvarchar(50) NULL,
    DeptDesc nvarchar(500) NULL
);

CREATE TABLE T_Role (
    ID int IDENTITY(1,1) PRIMARY KEY,
    RoleName nvarchar(50) NULL,
    RoleDesc nvarchar(500) NULL,
    Permession nvarchar(200) NULL
);

CREATE TABLE T_User (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Username nvarchar(50) NULL,
    Password nvarchar(50) NULL,
    Fullname nvarchar(50) NULL,
    Sex nvarchar(10) NULL,
    Tel nvarchar(50) NULL,
    DeptID int NOT NULL,
    Job nvarchar(50) NULL,
    Writelog int NOT NULL,
    RoleID int NOT NULL,
    UserDesc nvarchar(500) NULL
);

CREATE TABLE T_Househire (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Area nvarchar(50) NULL,
    Source nvarchar(50) NULL,
    Sphone nvarchar(50) NULL,
    Address nvarchar(200) NULL,
    Lc int NOT NULL,
    Hx nvarchar(50) NULL,
    Mj decimal(18,2) NOT NULL,
    Jfyear nvarchar(50) NULL,
    Zhuangxiu nvarchar(50) NULL,
    Hireprice decimal(18,2) NOT NULL,
    Bnuan int NOT NULL,
    Ptss nvarchar(200) NULL,
    Sysm nvarchar(500) NULL,
    Bphone nvarchar(50) NULL,
    Linkman nvarchar(50) NULL,
    Wtsm nvarchar(500) NULL,
    Adddate datetime NOT NULL,
    Userid int NOT NULL,
    Deptid int NOT NULL,
    Invaliddate int NOT NULL,
    Gjxl nvarchar(200) NULL,
    Satus int NOT NULL,
    IsAgreement int NOT NULL
);

CREATE TABLE T_Housesale (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Area nvarchar(50) NULL,
    Source nvarchar(50) NULL,
    Sphone nvarchar(50) NULL,
    Address nvarchar(200) NULL,
    Fwcx nvarchar(50) NULL,
    Lc int NOT NULL,
    Lczs int NOT NULL,
    Hx nvarchar(50) NULL,
    Mj decimal(18,2) NOT NULL,
    Jfyear nvarchar(50) NULL,
    Zhuangxiu nvarchar(50) NULL,
    Hireprice decimal(18,2) NOT NULL,
    Ptss nvarchar(200) NULL,
    Sysm nvarchar(500) NULL,
    Bphone nvarchar(50) NULL,
    Linkman nvarchar(50) NULL,
    Wtsm nvarchar(500) NULL,
    Adddate datetime NOT NULL,
    Userid int NOT NULL,
    Deptid int NOT NULL,
    Invaliddate int NOT NULL,
    Gjxl nvarchar(200) NULL,
    Satus int NOT NULL,
    IsAgreement int NOT NULL
);

CREATE TABLE T_HireAgreement (
    ID int IDENTITY(1,1) PRIMARY KEY,
    AgreementBH nvarchar(50) NULL,
    DeptID int NOT NULL,
    Wtname nvarchar(50) NULL,
    Wphone nvarchar(50) NULL,
    Wz nvarchar(200) NULL,
    Lc nvarchar(50) NULL,
    Mj nvarchar(50) NULL,
    Nx nvarchar(50) NULL,
    SSZX nvarchar(50) NULL,
    Price nvarchar(50) NULL,
    Jjr nvarchar(50) NULL,
    Jjrphone nvarchar(50) NULL,
    Viewrec nvarchar(500) NULL,
    Callinrec nvarchar(500) NULL,
    Zjbh nvarchar(50) NULL,
    Htbh nvarchar(50) NULL,
    Jfmoney decimal(18,2) NOT NULL,
    Adddate datetime NOT NULL,
    Satus int NOT NULL,
    LyFrom int NOT NULL
);

CREATE TABLE T_SaleAgreement (
    ID int IDENTITY(1,1) PRIMARY KEY,
    AgreementBH nvarchar(50) NULL,
    DeptID int NOT NULL,
    Wtname nvarchar(50) NULL,
    Wphone nvarchar(50) NULL,
    Wz nvarchar(200) NULL,
    Lc nvarchar(50) NULL,
    Mj nvarchar(50) NULL,
    Nx nvarchar(50) NULL,
    SSZX nvarchar(50) NULL,
    Price nvarchar(50) NULL,
    Jjr nvarchar(50) NULL,
    Jjrphone nvarchar(50) NULL,
    Viewrec nvarchar(500) NULL,
    Callinrec nvarchar(500) NULL,
    Sjbh nvarchar(50) NULL,
    Htbh nvarchar(50) NULL,
    Jfmoney decimal(18,2) NOT NULL,
    Adddate datetime NOT NULL,
    Satus int NOT NULL,
    LyFrom int NOT NULL
);

CREATE TABLE T_Hiresucc (
    ID int IDENTITY(1,1) PRIMARY KEY,
    HireID int NOT NULL,
    HireAgreementID int NOT NULL,
    Adddate datetime NOT NULL
);

CREATE TABLE T_Salesucc (
    ID int IDENTITY(1,1) PRIMARY KEY,
    SaleID int NOT NULL,
    SaleAgreementID int NOT NULL,
    Adddate datetime NOT NULL,
    UserID int NOT NULL
);

CREATE TABLE T_Hirelog (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Userid int NOT NULL,
    Hireid int NOT NULL,
    Tyuserid int NOT NULL,
    Adddate datetime NOT NULL
);

CREATE TABLE T_Salelog (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Userid int NOT NULL,
    Tyuserid int NOT NULL,
    Salseid int NOT NULL,
    Adddate datetime NOT NULL
);

CREATE TABLE T_Callinrec (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ClientName nvarchar(50) NULL,
    Phone nvarchar(50) NULL,
    Sex nvarchar(10) NULL,
    Callintype nvarchar(50) NULL,
    DeptID int NOT NULL,
    Callintime datetime NOT NULL
);

CREATE TABLE T_Checkonwork (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Userid int NOT NULL,
    Satus int NOT NULL,
    Content nvarchar(500) NULL,
    Adddate datetime NOT NULL
);

CREATE TABLE T_Images (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Title nvarchar(100) NULL,
    PicPath nvarchar(200) NULL,
    InfoID int NOT NULL,
    InfoType nvarchar(10) NULL
);

CREATE TABLE T_Jjr (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Jjrname nvarchar(50) NULL,
    Jjrtel nvarchar(50) NULL
);

CREATE TABLE T_Notify (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Userid nvarchar(50) NULL,
    Content nvarchar(500) NULL,
    Adddate datetime NOT NULL
);

CREATE TABLE T_PubClass (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Cname nvarchar(50) NULL,
    Cvalue nvarchar(50) NULL,
    Corder int NOT NULL,
    Ctype int NOT NULL
);

CREATE TABLE T_PublicInfo (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Userid nvarchar(50) NULL,
    Content nvarchar(max) NULL,
    Adddate datetime NOT NULL
);

CREATE TABLE T_Userrec (
    ID int IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL,
    Content nvarchar(max) NULL,
    DeptID int NOT NULL,
    Rectime datetime NOT NULL
);

-- Role 1 is the administrators' role, with every permission of Velvotia.Role; the administrator
-- signs in as admin with the password admin (stored as its MD5).
INSERT INTO T_Role (RoleName, RoleDesc, Permession) VALUES (N'系统管理员', N'内置管理员角色', N'1,2,3,4,5,6');
INSERT INTO T_Dept (DetpName, DeptDesc) VALUES (N'总部', N'');
INSERT INTO T_User (Username, Password, Fullname, Sex, Tel, DeptID, Job, Writelog, RoleID, UserDesc)
    VALUES (N'admin', N'21232f297a57a5a743894a0e4a801fc3', N'管理员', N'男', N'', 1, N'', 0, 1, N'');
