<%@ Application Inherits="Online_Book_Store_Project.MvcApplication" Language="C#" %>
