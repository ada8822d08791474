using System;
using System.Collections.Generic;

using VixCOMforNet = VixCOM;

using VIX.Enums;

namespace VIX
{
	/// <summary>
	/// VM host handle encapsulation
	/// </summary>
	public class Host : IDisposable
	{
		private VixCOMforNet.IHost hostHandle = null;
		private VixCOMforNet.IHost2 hostHandle2 = null;
		private VixCOMforNet.IHost3 hostHandle3 = null;
		private bool connected = false;

		/// <summary>
		/// Internal constructor. Not intended for client use.
		/// </summary>
		internal Host(VixCOMforNet.IHost handle)
		{
			this.hostHandle = handle;
			this.hostHandle2 = this.hostHandle as VixCOMforNet.IHost2;
			// The `as` casts yield null when the COM object lacks the interface. Handle3 is cast
			// from Handle2, so a missing IHost2 also leaves Handle3 null.
			this.hostHandle3 = this.hostHandle2 as VixCOMforNet.IHost3;

			// The handle is taken as already connected, so Dispose will call Disconnect unless
			// Disconnect has already run.
			this.connected = true;
		}

		/// <summary>
		/// Deconstructor
		/// </summary>
		~Host()
		{
			// The finalizer goes through Dispose, so an undisposed, still-connected host is
			// disconnected during finalization.
			this.Dispose();
		}

		/// <summary>
		/// IDisposable
		/// </summary>
		public void Dispose()
		{
			// The flag check keeps a second Dispose, or a Dispose after Disconnect, from
			// disconnecting again.
			if (connected)
			{
				Disconnect();
			}
			this.hostHandle = null;
			this.hostHandle2 = null;
			this.hostHandle3 = null;
			GC.SuppressFinalize(this);
		}

		#region Public Properties

		/// <summary>
		/// Returns Host Handle
		/// </summary>
		internal VixCOMforNet.IHost Handle
		{
			get
			{
				return this.hostHandle;
			}
		}

		/// <summary>
		/// Returns Host2 Handle
		/// </summary>
		internal VixCOMforNet.IHost2 Handle2
		{
			get
			{
				return this.hostHandle2;
			}
		}

		/// <summary>
		/// Returns Host3 Handle
		/// </summary>
		internal VixCOMforNet.IHost3 Handle3
		{
			get
			{
				return this.hostHandle3;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Provides a way to disconnect from a host without freeing the handle.
		/// </summary>
		public void Disconnect()
		{
			// This has no guard of its own. After Dispose the handle is null, so calling this
			// throws.
			this.hostHandle.Disconnect();
			// The flag is cleared only once the COM call returns. If Disconnect throws, Dispose
			// will try again.
			connected = false;
		}

		/// <summary>
		/// Finds running and/or registered virtual machines on a host.
		/// </summary>
		/// <param name="searchType"></param>
		/// <returns></returns>
		public List<string> FindItems(VIX_FIND searchType)
        {
            VixCOMforNet.IJob tempHandle = this.hostHandle.FindItems((int)searchType, null,
                                                    -1, null);
            // The job's error code is checked before any result property is read from it.
            JobWaitWithoutResults(tempHandle);
			List<object> result = new List<object>();
			// GetProperties gives one entry per requested ID. The single entry is cast to
			// object[], and each item is then cast to string.
			result.AddRange((object[])VixCOMWrapper.Instance.GetProperties((VixCOMforNet.IVixHandle)tempHandle,
				new VIX_PROPERTY[] { VIX_PROPERTY.FOUND_ITEM_LOCATION })[0]);
			return result.ConvertAll<string>(delegate(object value) { return (string)value; });
		}

		/// <summary>
		/// Obtains information about the host handle.
		/// </summary>
		/// <param name="propertyIDs">
		/// Zero or more properties are returned.  
		/// There will be one item in the return list for each property.
		/// </param>
		/// <returns>The property results.</returns>
		public List<object> GetProperties(VIX_PROPERTY[] propertyIDs)
		{
			return VixCOMWrapper.Instance.GetProperties((VixCOMforNet.IVixHandle)this.hostHandle, propertyIDs);
		}

		/// <summary>
		/// Opens a virtual machine on a host.
		/// </summary>
		/// <param name="vmxFilePathName">Full path to the VMX file that defines the virtual machine.</param>
		/// <returns>The Virtual Machine object.</returns>
        [Obsolete("This function is superseded by OpenVMEx.")]
        public VM OpenVM(string vmxFilePathName)
        {
            VixCOMforNet.IJob job = this.hostHandle.OpenVM(vmxFilePathName, null);
            object propertyValue = null;
			// Wait fills propertyValue with an object[] holding one value per requested property,
			// so index 0 is the result handle.
			ulong error = job.Wait(new VIX_PROPERTY[] { VIX_PROPERTY.JOB_RESULT_HANDLE },
				ref propertyValue);
			// The error is checked before propertyValue is read. On failure the array may not hold
			// a VM.
			VixCOMWrapper.Instance.CheckForError(error);
            VixCOMforNet.IVM vm = (VixCOMforNet.IVM)((object[])propertyValue)[0];
            return new VM(vm);
        }

		/// <summary>
		/// Specify the virtual machine options you'd like to use when first opening the virtual machine.
		/// </summary>
		/// <param name="vmxFilePathName">Full path to the VMX file that defines the virtual machine.</param>
		/// <param name="propertyList"></param>
		/// <returns>The Virtual Machine object.</returns>
		public VM OpenVMEx(string vmxFilePathName, PropertyList propertyList)
		{
			// OpenVMEx exists only on IHost2. If the handle lacks it, this field is null and the
			// call throws. A null propertyList is passed as a null handle.
			VixCOMforNet.IJob job = this.hostHandle2.OpenVMEx(vmxFilePathName, 0, 
				(VixCOMforNet.IVixHandle)(propertyList == null ? null : propertyList.Handle), null);
			object propertyValue = null;
			ulong error = job.Wait(new VIX_PROPERTY[] { VIX_PROPERTY.JOB_RESULT_HANDLE },
				ref propertyValue);
			VixCOMWrapper.Instance.CheckForError(error);
			VixCOMforNet.IVM vm = (VixCOMforNet.IVM)((object[])propertyValue)[0];
			return new VM(vm);
		}

		/// <summary>
		/// Associates a virtual machine with the host.
		/// Usually, associating with the host occurs automatically.
		/// Occasionally, though, the host doesn't know about a VMX file,
		/// so you can use this function to tell the host about it.
		/// This function places the VM in the inventory list on VMware Workstation.
		/// This function does not work with VMware Server.
		/// </summary>
		/// <param name="vmxFilePathName">Full path to the VMX file that defines the virtual machine.</param>
		public void RegisterVM(string vmxFilePathName)
		{
			VixCOMforNet.IJob job = this.hostHandle.RegisterVM(vmxFilePathName, null);
			JobWaitWithoutResults(job);
		}

		/// <summary>
		/// Removes the virtual machine from the host's inventory list.
		/// </summary>
		/// <param name="vmxFilePathName">Full path to the VMX file that defines the virtual machine.</param>
		public void UnregisterVM(string vmxFilePathName)
		{
			VixCOMforNet.IJob job = this.hostHandle.UnregisterVM(vmxFilePathName, null);
			JobWaitWithoutResults(job);
		}

		/// <summary>
		/// Creates a property list, which can be passed to functions expecting properties.
		/// </summary>
		/// <returns>Property object.</returns>
		public PropertyList CreatePropertyList()
		{
			// When IHost3 is unavailable, this returns null rather than throwing. OpenVMEx accepts
			// that null.
			if (this.hostHandle3 == null)
			{
				return null;
			}
			VixCOMforNet.IPropertyList tempHandle;
			ulong error = this.hostHandle3.CreatePropertyList(out tempHandle);
			VixCOMWrapper.Instance.CheckForError(error);
			return new PropertyList(tempHandle);
		}

		#endregion
		#region Private Operational Methods

		/// <summary>
		/// For jobs whose only result is the error code.
		/// </summary>
		private void JobWaitWithoutResults(VixCOMforNet.IJob jobHandle)
		{
			ulong error = jobHandle.WaitWithoutResults();
			VixCOMWrapper.Instance.CheckForError(error);
		}

		#endregion
	}
}
