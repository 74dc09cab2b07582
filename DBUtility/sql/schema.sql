-- Shop database (SQL Server). Tables and columns as DBUtility and the screens read and write them.
CREATE TABLE BD_SHOP (
    SHOPID uniqueidentifier NOT NULL PRIMARY KEY,
    SHOPNAME nvarchar(50) NULL,
    SHOPPIC nvarchar(200) NULL,
    TEL nvarchar(20) NOT NULL,
    WECHAT nvarchar(50) NULL,
    TAOBAO nvarchar(100) NULL,
    LONGITUDE nvarchar(50) NULL,
    ADDRESS nvarchar(200) NULL,
    SHORTMESSAGE int NULL,
    REMARK nvarchar(200) NULL
);
CREATE TABLE BD_USER (
    USERID uniqueidentifier NOT NULL PRIMARY KEY,
    SHOPID uniqueidentifier NOT NULL,
    USERNAME nvarchar(50) NULL,
    USERPIC nvarchar(200) NULL,
    TEL nvarchar(20) NOT NULL,
    PASSWORD nvarchar(50) NOT NULL,
    SKINNAME nvarchar(50) NULL,
    ISADMIN int NULL,
    REMARK nvarchar(200) NULL
);
CREATE TABLE BD_MEMBER (
    MASTERID uniqueidentifier NOT NULL PRIMARY KEY,
    SHOPID uniqueidentifier NOT NULL,
    MEMBERNAME nvarchar(50) NULL,
    TEL nvarchar(20) NULL,
    WECHAT nvarchar(50) NULL,
    SCORE decimal(18,2) NULL,
    REMARK nvarchar(200) NULL
);
CREATE TABLE BD_PRODUCTBRAND (
    MASTERID uniqueidentifier NOT NULL PRIMARY KEY,
    SHOPID uniqueidentifier NOT NULL,
    PRODUCTBRAND nvarchar(50) NOT NULL,
    SERIALNUMBER int NULL
);
CREATE TABLE BD_PRODUCTNAME (
    MASTERID uniqueidentifier NOT NULL PRIMARY KEY,
    SHOPID uniqueidentifier NOT NULL,
    PRODUCTNAME nvarchar(50) NOT NULL,
    SERIALNUMBER int NULL
);
CREATE TABLE BD_PRODUCTCOLOR (
    MASTERID uniqueidentifier NOT NULL PRIMARY KEY,
    SHOPID uniqueidentifier NOT NULL,
    PRODUCTCOLOR nvarchar(50) NOT NULL,
    SERIALNUMBER int NULL
);
CREATE TABLE BD_PRODUCTSIZE (
    MASTERID uniqueidentifier NOT NULL PRIMARY KEY,
    SHOPID uniqueidentifier NOT NULL,
    PRODUCTSIZE nvarchar(50) NOT NULL,
    SERIALNUMBER int NULL
);
CREATE TABLE ST_STOCK (
    MASTERID uniqueidentifier NOT NULL PRIMARY KEY,
    SHOPID uniqueidentifier NOT NULL,
    PRODUCTBRAND nvarchar(50) NOT NULL,
    PRODUCTNAME nvarchar(50) NOT NULL,
    PRODUCTARTICLENUM nvarchar(50) NOT NULL,
    PRODUCTCOLOR nvarchar(50) NOT NULL,
    PRODUCTSIZE nvarchar(50) NOT NULL,
    BATCH nvarchar(50) NOT NULL,
    QUANTITY int NULL
);
CREATE TABLE ST_PRICE (
    MASTERID uniqueidentifier NOT NULL PRIMARY KEY,
    SHOPID uniqueidentifier NOT NULL,
    PRODUCTBRAND nvarchar(50) NOT NULL,
    PRODUCTNAME nvarchar(50) NOT NULL,
    PRODUCTARTICLENUM nvarchar(50) NOT NULL,
    PRODUCTCOLOR nvarchar(50) NOT NULL,
    SELLPRICE decimal(18,2) NULL,
    DISCOUNT decimal(18,2) NULL,
    FILLER nvarchar(50) NULL,
    FILLTIME datetime NULL
);
CREATE TABLE ST_PURCHASE (
    MASTERID uniqueidentifier NOT NULL PRIMARY KEY,
    SHOPID uniqueidentifier NOT NULL,
    PRODUCTBRAND nvarchar(50) NOT NULL,
    PRODUCTNAME nvarchar(50) NOT NULL,
    PRODUCTARTICLENUM nvarchar(50) NOT NULL,
    PRODUCTCOLOR nvarchar(50) NOT NULL,
    PRODUCTSIZE nvarchar(50) NOT NULL,
    BATCH nvarchar(50) NOT NULL,
    PURCHASEPRICE decimal(18,2) NULL,
    SELLPRICE decimal(18,2) NULL,
    DISCOUNT decimal(18,2) NULL,
    QUANTITY int NULL,
    FILLER nvarchar(50) NULL,
    FILLTIME datetime NULL,
    REMARK nvarchar(200) NULL
);
CREATE TABLE ST_SELL (
    MASTERID uniqueidentifier NOT NULL PRIMARY KEY,
    SHOPID uniqueidentifier NOT NULL,
    PRODUCTBRAND nvarchar(50) NOT NULL,
    PRODUCTNAME nvarchar(50) NOT NULL,
    PRODUCTARTICLENUM nvarchar(50) NOT NULL,
    PRODUCTCOLOR nvarchar(50) NOT NULL,
    PRODUCTSIZE nvarchar(50) NOT NULL,
    BATCH nvarchar(50) NOT NULL,
    PURCHASEPRICE decimal(18,2) NULL,
    SELLPRICE decimal(18,2) NULL,
    DISCOUNT decimal(18,2) NULL,
    QUANTITY int NULL,
    TEL nvarchar(20) NULL,
    FILLER nvarchar(50) NULL,
    FILLTIME datetime NULL,
    REMARK nvarchar(200) NULL
);
CREATE TABLE ST_OVERAGE (
    MASTERID uniqueidentifier NOT NULL PRIMARY KEY,
    SHOPID uniqueidentifier NOT NULL,
    PRODUCTBRAND nvarchar(50) NOT NULL,
    PRODUCTNAME nvarchar(50) NOT NULL,
    PRODUCTARTICLENUM nvarchar(50) NOT NULL,
    PRODUCTCOLOR nvarchar(50) NOT NULL,
    PRODUCTSIZE nvarchar(50) NOT NULL,
    BATCH nvarchar(50) NOT NULL,
    QUANTITY int NULL,
    FILLER nvarchar(50) NULL,
    FILLTIME datetime NULL,
    REMARK nvarchar(200) NULL
);
CREATE TABLE ST_SHORTAGE (
    MASTERID uniqueidentifier NOT NULL PRIMARY KEY,
    SHOPID uniqueidentifier NOT NULL,
    PRODUCTBRAND nvarchar(50) NOT NULL,
    PRODUCTNAME nvarchar(50) NOT NULL,
    PRODUCTARTICLENUM nvarchar(50) NOT NULL,
    PRODUCTCOLOR nvarchar(50) NOT NULL,
    PRODUCTSIZE nvarchar(50) NOT NULL,
    BATCH nvarchar(50) NOT NULL,
    QUANTITY int NULL,
    FILLER nvarchar(50) NULL,
    FILLTIME datetime NULL,
    REMARK nvarchar(200) NULL
);
