using System;
using System.IO;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.Exceptions;
using Zalvitec.Cryptography;
using Zalvitec.Logging;

namespace Zalvitec.Vmware
{
    public class ConnectionInfoFileRepositoryManager : IConnectionInfoRepositoryManager
    {

        /// <summary>
        /// process level locking on top of file locking
        /// </summary>
        private class _MyLock : LockFile
        {
            /// <summary>
            /// lock count
            /// </summary>
            private static int _LockCount;

            /// <summary>
            /// the first one get's the lock and the last one destroys it
            /// </summary>
            private bool _Top;

            /// <summary>
            /// serializes threads of the process, reentrant for nested locks
            /// </summary>
            private static readonly object _Sync = new object();

            public _MyLock(string path) : base(path + ".lock") { }

            protected override void AcquireLock(string path, int waitPeriod, int retries)
            {
                System.Threading.Monitor.Enter(_Sync);
                try
                {
                    if (System.Threading.Interlocked.Increment(ref _LockCount) == 1)
                    {
                        this._Top = true;
                        base.AcquireLock(path, waitPeriod, retries);
                    }
                }
                catch
                {
                    System.Threading.Interlocked.Decrement(ref _LockCount);
                    System.Threading.Monitor.Exit(_Sync);
                    throw;
                }
            }

            public override void Dispose()
            {
                try
                {
                    System.Threading.Interlocked.Decrement(ref _LockCount);
                    if (this._Top)
                    {
                        base.Dispose();
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(_Sync);
                }
            }
        }

        private sealed class ConnectionVersionToVersionDeserializationBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // In this case we are always using current assembly
                System.Reflection.Assembly currentAssembly = System.Reflection.Assembly.GetAssembly(typeof(ConnectionDTO));
                System.Reflection.AssemblyName executingAssemblyName = currentAssembly.GetName();

                switch (typeName)
                {
                    case "Zalvitec.Vmware.Esx2HostConnectionInfo":
                        typeName = "Zalvitec.Vmware.HostConnectionDTO";
                        break;
                    case "Zalvitec.Vmware.Vi3ConnectionInfo":
                        typeName = "Zalvitec.Vmware.WebServiceConnectionDTO";
                        break;
                    case "Zalvitec.Vmware.Esx3HostConnectionInfo":
                        typeName = "Zalvitec.Vmware.Vim.HostConnectionDTO";
                        break;
                    case "Zalvitec.Vmware.Vc2ConnectionInfo":
                        typeName = "Zalvitec.Vmware.Vim.VcConnectionDTO";
                        break;
                }

                return System.Type.GetType(String.Format("{0}, {1}", typeName, executingAssemblyName));
            }
        }

        private string _FilePath = String.Empty;
        
        private string _PassPhrase = "<passphrase>";
        
        private string _InitVector = "<init-vector-16>";

        private byte[] _Entropy = new byte[0];

        public ConnectionInfoFileRepositoryManager(string filePath)
        {
            // if file does not exist create it
            if (!(File.Exists(filePath)))
            {
                var tmp = File.CreateText(filePath);
                if (tmp != null) tmp.Close();
            }

            this.FilePath = filePath;
        }

        /// <summary>
        /// Path to the connection information file.
        /// </summary>
        public string FilePath
        {
            get { return this._FilePath; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("FilePath");
                }
                if (value == String.Empty)
                {
                    throw new ArgumentBlankStringException("FilePath");
                }

                this._FilePath = value.ToLower();
            }
        }

        /// <summary>
        /// An array of random bytes that can be used to encrypt the connection information.
        /// </summary>
        public byte[] Entropy
        {
            get { return this._Entropy; }
            set { this._Entropy = value; }
        }

        /// <summary>
        /// The pass phrase used to encrypty the connection information. 
        /// </summary>
        public string PassPhrase
        {
            get { return this._PassPhrase; }
            set { this._PassPhrase = value; }
        }

        /// <summary>
        /// The init vector used to encrypt and decrypt connection informaiton.
        /// </summary>
        public char[] InitVector
        {
            get { return this._InitVector.ToCharArray(0, this._InitVector.Length); }
            set
            {
                if (value.Length != 16)
                {
                    throw new ArgumentOutOfRangeException("InitVector", "The value must be 16 characters exactly.");
                }

                this._InitVector = new string(value);
            }
        }

        /// <summary>
        /// Saves a vector of connection information into the encrypted store.
        /// </summary>
        /// <param name="connectionInfoArray"></param>
        public void SaveBulk(params ConnectionDTO[] connectionInfoArray)
        {
            // create or write the file
            using (new Tracer())
            using (_MyLock myLock = new _MyLock(this.FilePath))
            {
                // first serialize all connections to a byte []
                Logger.Get().WriteDebug("serializing connection information vector of length {0}", connectionInfoArray.Length);

                // serialize the connection object into a byte stream
                byte[] unencryptedStream = null;
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                using (MemoryStream stream = new MemoryStream())
                {
                    formatter.Serialize(stream, connectionInfoArray);
                    unencryptedStream = stream.ToArray();
                }
                Logger.Get().WriteDebug("size of the serialized stream is {0} bytes", unencryptedStream.Length);

                // encrypt the string with our init vector & key
                Logger.Get().WriteDebug("generating a key");
                RijndaelEnhanced rijndael = new RijndaelEnhanced(this._PassPhrase, this._InitVector);
                Logger.Get().WriteDebug("encrypting");

                byte[] encryptedStream = rijndael.EncryptToBytes(unencryptedStream);
                if (this.Entropy.Length == 0)
                {
                    Logger.Get().WriteDebug("creating entropy from the file path");
                    this.Entropy = Encoding.UTF8.GetBytes(this._FilePath);
                }

                Logger.Get().WriteDebug("protecting data");
                byte[] protectedData = ProtectedData.Protect(encryptedStream, this.Entropy, DataProtectionScope.LocalMachine);
                Logger.Get().WriteDebug("encrypted stream is {0} bytes", protectedData.Length);

                // create parent directories if they don't exist already
                string path = Path.GetDirectoryName(this._FilePath);
                if (!(Directory.Exists(path)))
                {
                    Logger.Get().WriteDebug("parent directory [{0}] does not exist, creating ...", path);
                    Directory.CreateDirectory(path);
                }

                // and write the stream into the encrtyped store
                Logger.Get().WriteDebug("writing connection information to [{0}]", this.FilePath);
                using (FileStream connectionFile = new FileStream(this.FilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    connectionFile.Write(protectedData, 0, protectedData.Length);
                }
                // close the file
            }
        }

        /// <summary>
        /// Adds the connection to the encrypted store. In case a previous store exists
        /// it is read form the persistence layer and decrypted.
        /// </summary>
        /// <param name="connectionInfoArray"></param>
        public void Append(params ConnectionDTO[] connectionInfoArray)
        {
            using (new Tracer())
            using (_MyLock myLock = new _MyLock(this.FilePath))
            {
                if (connectionInfoArray.Length == 0)
                {
                    Logger.Get().WriteDebug("nothing to append");
                    return;
                }

                // read the current connections, they are in the appropriate order
                List<ConnectionDTO> connectionInfoList = new List<ConnectionDTO>(connectionInfoArray);

                // if the file does not exist exception will be thrown
                try
                {
                    connectionInfoList.AddRange(this.ReadBulk());
                }
                catch (System.IO.FileNotFoundException ex)
                {
                    Logger.Get().WriteMessage(ex.Message + " file does not exist");
                }
                catch (System.IO.DirectoryNotFoundException ex)
                {
                    Logger.Get().WriteMessage(ex.Message + " directory does not exist");
                }

                this.SaveBulk(connectionInfoList.ToArray());
            }
        }

        /// <summary>
        /// Removes the connection from the encrypted store, if it exists.
        /// </summary>
        /// <param name="connectionInfo"></param>
        public void Remove(ConnectionDTO connectionInfo)
        {
            using (new Tracer())
            using (_MyLock myLock = new _MyLock(this.FilePath))
            {
                if (connectionInfo == null)
                {
                    throw new ArgumentNullException("connectionInfo");
                }

                // if the file does not exist exception will be thrown
                try
                {
                    List<ConnectionDTO> connectionInfoList = new List<ConnectionDTO>(this.ReadBulk());

                    // remove the connection if it exists
                    if (connectionInfoList.Remove(connectionInfo))
                    {
                        Logger.Get().WriteDebug("saving updated vector");
                        this.SaveBulk(connectionInfoList.ToArray());
                    }
                }
                catch (System.IO.FileNotFoundException ex)
                {
                    Logger.Get().WriteMessage(ex.Message + " file does not exist");
                }
                catch (System.IO.DirectoryNotFoundException ex)
                {
                    Logger.Get().WriteMessage(ex.Message + " directory does not exist");
                }
            }
        }

        /// <summary>
        /// Reads a vector of connection information from the encrypted store.
        /// In case of no store returns an empty vector.
        /// In case of a format error it throws an exception.
        /// </summary>
        /// <returns></returns>
        public ConnectionDTO[] ReadBulk()
        {
            using (new Tracer())
            using (_MyLock myLock = new _MyLock(this.FilePath))
            {
                byte[] encryptedStream = null;

                // open the stream
                Logger.Get().WriteDebug("reading connection information from [{0}]", this.FilePath);
                using (FileStream connectionFile = new FileStream(this.FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // read the whole file
                    Logger.Get().WriteDebug("file size is {0} bytes", connectionFile.Length);
                    encryptedStream = new byte[connectionFile.Length];
                    // if nothing read return empty vector
                    if (connectionFile.Read(encryptedStream, 0, encryptedStream.Length) <= 0)
                    {
                        return new ConnectionDTO[0];
                    }
                }
                // close the file

                // decrypt the stream with our init vector & key
                Logger.Get().WriteDebug("calculating key");
                RijndaelEnhanced rijndael = new RijndaelEnhanced(this.PassPhrase, this._InitVector);

                // entropy is by default the file path
                if (this.Entropy.Length == 0)
                {
                    Logger.Get().WriteDebug("creating entropy from path");
                    this.Entropy = Encoding.UTF8.GetBytes(this.FilePath);
                }

                // unprotect the string
                Logger.Get().WriteDebug("unprotecting");
                byte[] unprotectedData = ProtectedData.Unprotect(encryptedStream, this.Entropy, DataProtectionScope.LocalMachine);

                // decrypt the stream
                Logger.Get().WriteDebug("decrypting");
                byte[] serializedData = rijndael.DecryptToBytes(unprotectedData);
                Logger.Get().WriteDebug("size of decrypted stream is {0} bytes", serializedData.Length);

                // deserialize the vector from the decrypted stream
                ConnectionDTO[] connectionInfoArray = null; ;
                Logger.Get().WriteDebug("deserializing from decrypted stream");

                using (MemoryStream stream = new MemoryStream(serializedData, 0, serializedData.Length))
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                    // this class:
                    // (a) allows to read connection info that has been saved by previous versions 
                    // (b) maps the legacy class declarations to the new dto objects
                    formatter.Binder = new ConnectionVersionToVersionDeserializationBinder();
                    connectionInfoArray = formatter.Deserialize(stream) as ConnectionDTO[];
                }

                Logger.Get().WriteDebug("returning a connection information vector of length {0}", connectionInfoArray.Length);

                return connectionInfoArray;
            }
        }

        public ConnectionDTO[] SearchForConnectionByAddress(string connectionAddress)
        {
            throw new NotSupportedException();
        }

        public ConnectionDTO SearchForConnectionById(Guid connectionId)
        {
            throw new NotSupportedException();
        }
    }
}
