-- NtripCaster 数据库结构：设置、用户、用户日志和GGA数据四张表
CREATE TABLE Setting (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    IP VARCHAR(50),
    Port INTEGER,
    UPort INTEGER,
    WebPort INTEGER,
    bBoot INTEGER,
    bAutoStart INTEGER,
    bUseBasePassWord INTEGER,
    BasePassword VARCHAR(50),
    bUseRoverPassWord INTEGER,
    BaseTimeOut INTEGER
);
CREATE TABLE UserInfo (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    UserName VARCHAR(50),
    UserPassword VARCHAR(50),
    Company VARCHAR(100),
    Contact VARCHAR(50),
    Telephone VARCHAR(50),
    LimitTime DATETIME
);
CREATE TABLE UserLog (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    UserName VARCHAR(50),
    RealTime DATETIME,
    Event VARCHAR(200)
);
CREATE TABLE GGAInfo (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    UserName VARCHAR(50),
    ReceiveTime DATETIME,
    GGAData VARCHAR(200)
);
-- 默认设置：TCP 2101，UDP 2102，超时60秒
INSERT INTO Setting (IP,Port,UPort,WebPort,bBoot,bAutoStart,bUseBasePassWord,BasePassword,bUseRoverPassWord,BaseTimeOut)
VALUES ('127.0.0.1',2101,2102,8080,0,0,0,'1234',0,60);
