namespace VIX
{
	/// <summary>
	/// Namespace documentation placeholder.
	/// </summary>  
	class NamespaceDoc
	{
		/// <summary>
		/// Empty. The class only carries the namespace summary.
		/// </summary>
		public NamespaceDoc ()
		{
		}
	}
}
