// The services assembly's identity, which LicensingService reads (SetAssemblyGuid) to name the product to the licensing.
// Here the services build into the one ixleVan library, so it is that library's Guid.
using System.Runtime.InteropServices;

[assembly: Guid("14ec3cf1-15f6-48a9-a38b-892e72cc4dbe")]
