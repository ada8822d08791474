namespace VIX.Enums
{
    /// <summary>
    /// The 'VIX' namespace contains the wrapper classes
    /// for VMware's VIX API.
    /// </summary>
    class NamespaceDoc
    {
    }
}
