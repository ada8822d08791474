/*
 * Builds a name from an interface's full name plus ".rem"; any non-interface type throws
 * ApplicationException.
 */
using System;

namespace Zalvitec.Common
{
	public static class URICreator
	{
		public static string GetURI(Type type)
		{
			if (!type.IsInterface)
			{
				throw new ApplicationException(@"The 'type' parameter must be an interface type.");
			}

			return string.Format("{0}{1}", type.FullName, ".rem");
		}

	}
}
