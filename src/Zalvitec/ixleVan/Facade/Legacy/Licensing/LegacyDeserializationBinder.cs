/*
 * Serialization binder that sends any type name containing "Zalvitec.Licensing." to the assembly
 * holding ZalvitecixleVanLicense, whatever assembly name the stream records. Other names bind as
 * given, and a type that cannot be found yields null.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using Zalvitec.Licensing;

namespace Zalvitec.ixleVan.Facade.Legacy.Licensing
{
	public sealed class LegacyDeserializationBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			if (typeName.Contains("Zalvitec.Licensing."))
				assemblyName = Assembly.GetAssembly(typeof (ZalvitecixleVanLicense)).FullName;
			Type type = Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
			return type;
		}
	}
}
