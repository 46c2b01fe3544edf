CREATE TABLE users (Id int NOT NULL DEFAULT 0, firstname nvarchar, lastname nvarchar, email nvarchar, password nvarchar, secretquestion nvarchar, secretanswer nvarchar, username nvarchar PRIMARY KEY, profile nvarchar);
CREATE TABLE admins (Id nvarchar PRIMARY KEY, name nvarchar, email nvarchar, password nvarchar);
CREATE TABLE store (code nvarchar PRIMARY KEY, name nvarchar, category nvarchar, discription nvarchar, image nvarchar);
CREATE TABLE about (Id int PRIMARY KEY, heading nvarchar, news nvarchar);
