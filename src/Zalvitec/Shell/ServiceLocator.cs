using System;
using Zalvitec.Shell.SSH;
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.Shell
{
    /// <summary>
    /// Singleton class went a single point of entry for all or SSH needs in ixleVan.
    /// </summary>
    public sealed class ServiceLocator
    {
        IShellFactory shellFactory;

        /// <summary>
        /// Default constructor to setup all our mapping.
        /// </summary>
        public ServiceLocator()
        {
            // Every instance starts with the default ShellFactory.
            Reset();
        }

        /// <summary>
        /// Setter in case we want to inject our own factory for testing purposes.
        /// Must call Reset() to start with a clean slate.
        /// </summary>
        public IShellFactory ShellFactory
        {
            set
            {
                // Null is refused so GetShell always has a factory to call.
                if (value == null)
                    throw new NullReferenceException();

                this.shellFactory = value;
            }
        }

        public IShell GetShell(string host
            , string user
            , string password
            , string rootPassword
            , int port
            , int millisecondsTimeout
            )
        {
            // Milliseconds become a TimeSpan, e.g. 30000 gives 30 seconds.
            return GetShell(
                host
                , user
                , password
                , rootPassword
                , port
                , TimeSpan.FromMilliseconds(millisecondsTimeout)
                );
        }

        public IShell GetShell(string host
            , string user
            , string password
            , string rootPassword
            , int port
            , TimeSpan timeout
            )
        {
            return shellFactory.GetInstance(host, user, password, rootPassword, port, timeout);
        }

        public void Reset()
        {
            // Discards any injected factory and returns to the default ShellFactory.
            shellFactory = new ShellFactory();
        }

        #region Singleton Implementation
        public static ServiceLocator Get()
        {
            return Singleton.Instance;
        }

        private class Singleton
        {
            //Explicit static constructor to tell C# compiler
            //not to mark type as beforefieldinit
            static Singleton()
            {
            }

            /// <summary>
            /// The nested class with a static constructor delays creating the instance until Get is
            /// first called; the type initializer runs once.
            /// </summary>
            public static readonly ServiceLocator Instance = new ServiceLocator();
        }
        #endregion 
    }
}
