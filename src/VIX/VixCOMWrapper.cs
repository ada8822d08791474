/*
 * Holds one VIX library COM object behind a lazily created singleton and provides the shared
 * helpers the wrapper classes call: connecting to a host, reading properties and turning VIX error
 * codes into VixException. Instance creates the object on first access and returns the same one
 * afterwards. GetProperties reads job handles item by item and other handles in one call, so the
 * shape of its result depends on the handle type.
 */
namespace VIX
{
    public class VixCOMWrapper
    {
        private static VixCOMWrapper instance ;

        private VixCOM.VixLibClass vixLib;

        private VixCOMWrapper()
        {
            this.vixLib = new VixCOM.VixLibClass();
        }

        ~VixCOMWrapper()
        {
            instance = null;
            this.vixLib = null;
        }

        public static VixCOMWrapper Instance
        {
            get
            {
                if(instance == null)
                {
                    instance = new VixCOMWrapper();
                }
                return instance;
            }
        }
        
        public Host Connect(Enums.VIX_SERVICEPROVIDER hostType,
                                  string hostName,
                                  int hostPort,
                                  string hostUsername,
                                  string hostPassword)
        {
            // Blocks until the connect job finishes; index 0 of container is the IHost result
            // handle, which is wrapped in a new Host.
            VixCOM.IJob jh =
                this.vixLib.Connect(-1,
                                    (int)hostType,
                                    hostName,
                                    hostPort,
                                    hostUsername,
                                    hostPassword,
                                    0,
                                    null, null);
            object container = null;
            ulong err = jh.Wait(new Enums.VIX_PROPERTY[] { Enums.VIX_PROPERTY.JOB_RESULT_HANDLE}, ref container);
            CheckForError(err);

            VixCOM.IHost handle = (VixCOM.IHost)((object[])container)[0];
            return new Host(handle);
        }
        
        internal Enums.VIX_HANDLETYPE GetHandleType(VixCOM.IVixHandle vixHandle)
        {
            return (Enums.VIX_HANDLETYPE)(vixHandle.GetHandleType());
        }
        
        internal System.Collections.Generic.List<object> GetProperties(VixCOM.IVixHandle vixHandle, Enums.VIX_PROPERTY[] propertyIDs)
        {
            System.Object handle = null;
            System.Collections.Generic.List<object> list = new System.Collections.Generic.List<object>();
            ulong err;

            // A job result can hold several items per property, so each ID becomes an object[]
            // with one value per item. For example, listing 3 files with IDs {name, flags} gives
            // two arrays of length 3. Other handles return one value per ID in a single call, so
            // list then holds plain values.
            if (GetHandleType(vixHandle) == Enums.VIX_HANDLETYPE.JOB)
            {
                object value = null;

                for (int i = 0; i < propertyIDs.Length; i++)
                {
                    int numProps = ((VixCOM.IJob)vixHandle).GetNumProperties((int)propertyIDs[i]);
                    object[] propValues = new object[numProps];

                    for (int j = 0; j < numProps; j++)
                    {
                        // Called with a one-ID array, so the result is an object[] whose element 0
                        // is the value for item j.
                        err = ((VixCOM.IJob)vixHandle).GetNthProperties(j, new int[] { (int)propertyIDs[i] }, ref value);
                        CheckForError(err);
                        propValues[j] = ((object[])value)[0];
                    }

                    list.Add(propValues);
                }
            }
            else
            {
                err = vixHandle.GetProperties(propertyIDs, ref handle);
                CheckForError(err);
                list.AddRange((object[])handle);
            }
            return list;
        }
        
        internal Enums.VIX_PROPERTYTYPE GetPropertyType(VixCOM.IVixHandle vixHandle,
                                           Enums.VIX_PROPERTY propertyID)
        {
            int propType;
            ulong err = vixHandle.GetPropertyType((int)propertyID, out propType);
            CheckForError(err);

            return (Enums.VIX_PROPERTYTYPE)propType;
        }

        internal void CheckForError(ulong err)
        {
            // Uses Instance rather than this, so every check goes through the singleton's library.
            // The (int) cast keeps only the low 32 bits of err in the default unchecked context.
            if (Instance.vixLib.ErrorIndicatesFailure(err))
            {
                throw new VixException(Instance.vixLib.GetErrorText(err, null), (Enums.VIX_E)(int)err);
            }
        }
    }
}
