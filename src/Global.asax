<%@ Application Inherits="Kodlarim.MvcApplication" %>
