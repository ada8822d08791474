using System;
using System.Reflection;
using System.Threading;

namespace Zalvitec
{
	public class BackgroundInitializer
	{
		#region Singleton Pattern Implementation
		private static readonly BackgroundInitializer __Instance = new BackgroundInitializer();
		public static BackgroundInitializer Instance
		{
			get
			{
				return BackgroundInitializer.__Instance;
			}
		}
		#endregion

		#region Initializer implementation
		private int _IsStarted;
		private BackgroundInitializer()
		{
		}

		// Startup
		public void Start()
		{
			// Early verification
			if (Interlocked.CompareExchange(ref this._IsStarted, -1, 0) != 0) {
				return;
			}

			// Start thread in the background to not impact application startup
			Thread thread = new Thread(this._InternalStart);
			thread.IsBackground = true;
			thread.Start();
		}

		private void _InternalStart()
		{
			// Iterate all loaded assemblies
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			int i;
			for(i = 0;  i < assemblies.Length;  i++)
			{
				this._ProcessAssemblyTypes(assemblies[i]);
			}

			// Add event to on assembly load to handle assemblies brought in after the intiial load
			AppDomain.CurrentDomain.AssemblyLoad += this._OnCurrentDomainAssemblyLoad;
		}

		private void _ProcessAssemblyTypes(Assembly assembly)
		{
			// Iterate all types to look for those which implement IBackgroundInitializer
			Type[] assemblyTypes;
			try {
				assemblyTypes = assembly.GetTypes();
			} catch (ReflectionTypeLoadException ex) {
				assemblyTypes = ex.Types;
			}
			int i;
			for(i = 0;  i < assemblyTypes.Length;  i++)
			{
				Type type = assemblyTypes[i];
				if (type != null && !type.IsAbstract && type.GetInterface(typeof(IBackgroundInitializer).FullName) != null) {
					TypeInitializer typeInitializer = new TypeInitializer(type);
					Thread thread = new Thread(typeInitializer.Start);
					thread.IsBackground = true;
					thread.Start();
				}
			}
		}

		private void _OnCurrentDomainAssemblyLoad(object sender, AssemblyLoadEventArgs args)
		{
			_ProcessAssemblyTypes(args.LoadedAssembly);
		}
		#endregion

		#region Iner Class TypeInitializer
		private class TypeInitializer
		{
			// Private scope type member
			private Type _Type;

			// construction
			public TypeInitializer(Type typeToInitialize)
			{
				this._Type = typeToInitialize;
			}

			public void Start()
			{
				// Force creation of new instance; Assembly has already been loaded and we have the type object
				// Therefore doing a straight new should be sufficient because no other code will likely be behind
				// this object while it's being initialized
				object o = Activator.CreateInstance(this._Type, true);

				// Cast as IBackgroundInitializer
				IBackgroundInitializer initializer = o as IBackgroundInitializer;

				// Begin Executing
				initializer.BeginInitialization();
			}
		}
		#endregion
	}
}
