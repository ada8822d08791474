/*
 * Turns an error message into a WCF fault. ThrowSoap copies the message into both fields of a
 * VAPIFaultContract and throws it as FaultException.
 */
using System.ServiceModel;

namespace ixleVan.API.Services.Common
{
	public static class SoapErrorHandler
	{
		public static void ThrowSoap(string  errorMessage)
		{
			VAPIFaultContract faultDetail = new VAPIFaultContract();
			faultDetail.Message = errorMessage;
			faultDetail.Details = errorMessage;

			throw new FaultException<VAPIFaultContract>( faultDetail, errorMessage );
		}
	}
}
