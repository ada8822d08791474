/*
 * Wraps a VIX COM property list so callers can read and write properties by VIX_PROPERTY ID. Each
 * call casts the ID to int and forwards it to the COM handle. It then passes the returned code to
 * VixCOMWrapper.CheckForError, which throws VixException on failure.
 */
namespace VIX
{
    public class PropertyList : System.IDisposable
    {
        private VixCOM.IPropertyList propHandle;

        internal PropertyList(VixCOM.IPropertyList propertyList)
        {
            this.propHandle = propertyList;
        }

        ~PropertyList()
        {
            this.Dispose();
        }

        public void Dispose()
        {
            // Dispose only clears the reference, and the finalizer calls it too. Any later
            // GetProperty, SetProperty or GetProperties call then dereferences null.
            this.propHandle = null;
            System.GC.SuppressFinalize(this);
        }

        internal VixCOM.IPropertyList Handle
        {
            get
            {
                return this.propHandle;
            }
        }

        public object GetProperty(Enums.VIX_PROPERTY propertyID)
        {
            object value;
            ulong err = this.propHandle.GetProperty((int)propertyID, out value);
            VIX.VixCOMWrapper.Instance.CheckForError(err);
            return value;
        }

        public void SetProperty(Enums.VIX_PROPERTY propertyID, object propertyData)
        {
            ulong err = this.propHandle.SetProperty((int)propertyID, propertyData);
            VIX.VixCOMWrapper.Instance.CheckForError(err);
        }

        public System.Collections.Generic.List<System.Object> GetProperties(Enums.VIX_PROPERTY[] propertyIDs)
        {
            return VIX.VixCOMWrapper.Instance.GetProperties(this.propHandle, propertyIDs);
        }
    }
}
