/*
 * Pairs a virtual machine network adapter chosen for restore with the network it should connect
 * to. Each time an adapter is assigned, its label is parsed to get the adapter's source number.
 */
using System;
using System.Text.RegularExpressions;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.VirtualMachine;
namespace Zalvitec.ixleVan.Facade.Jobs {
	[Serializable]
	public class RestoreAdapter {
		/// <summary>
		/// Each dot matches any one character, so both "Network adapter 3" and "Network-adapter 12"
		/// match. Only the first one or two digits that follow are captured.
		/// </summary>
		private const string _adapterRegexPattern   = @"^Network.adapter.(?<adapterNumber>[0-9]{1,2})";
		private const RegexOptions _adapterRegexOptions = RegexOptions.IgnoreCase | RegexOptions.Multiline;
		public static Regex AdapterRegex            = new Regex(_adapterRegexPattern, _adapterRegexOptions);

		private VirtualMachineAdapter _virtualMachineAdapter;
		#region Constructors
		public RestoreAdapter(VirtualMachineAdapter vma) {
			VMAdapter = vma;
		}
		#endregion
		public override string ToString() {
			// AdapterNetwork must be assigned before this is called, because its Name is read.
			return VMAdapter.Label + " (to " + AdapterNetwork.Name + ")";
		}
		#region Properties
		public VirtualMachineAdapter VMAdapter {
			get {
				return _virtualMachineAdapter;
			}
			set {
				_virtualMachineAdapter = value;
				// The label must not be null, because Regex.Match throws on a null input.
				Match adapterRegexMatch = AdapterRegex.Match(VMAdapter.Label);

				int adapterNumber;
				// If the label does not match, the group value is empty and TryParse fails with 0,
				// so SourceAdapterNumber becomes 0.
				int.TryParse(adapterRegexMatch.Groups["adapterNumber"].Value, out adapterNumber);

				SourceAdapterNumber = adapterNumber;
			}
		}
		public NetworkDTO AdapterNetwork { get; set; }
		public int SourceAdapterNumber { get; private set; }
		#endregion Properties
	}
}
