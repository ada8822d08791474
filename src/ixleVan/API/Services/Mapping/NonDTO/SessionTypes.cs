namespace ixleVan.API.Services.Mapping.NonDTO
{
    /// <summary>
    /// The kinds of session a host connection's credentials open; the value is the credentials' priority
    /// (the web service credentials of a connection have priority 1, as the inventory module gives them).
    /// </summary>
    internal enum SessionTypes
    {
        WebService = 1
    }
}
