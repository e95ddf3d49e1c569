CREATE TABLE Books (Name nvarchar PRIMARY KEY NOT NULL, Price int NOT NULL, Catagory_ nvarchar, Author nvarchar, Location nvarchar);
