/*
 * Merges all status sub-contracts into one session contract and adds a connection status query.
 */
using System.ServiceModel;

namespace qualelia.HD.Common.Status
{
	/// <summary>
	/// WCF requires a derived contract's callback to derive from each base contract's callback,
	/// which is why IHdStatusCallback inherits the matching callbacks.
	/// </summary>
	[ServiceContract(CallbackContract = typeof(IHdStatusCallback), SessionMode = SessionMode.Required)]
	public interface IHdStatusContract : IHdSessionContract, IHdEmailContract, IHdSnmpContract, IHdApiContract, IOpcContract, IHdCertificateContract, IHdTransferContract
	{
		// OPERATION CONTRACTS

		[OperationContract(IsInitiating = false, IsTerminating = false)]
		HdConnectionStatus GetConnectionStatus();
	}

	/// <summary>
	/// callback from server to client for Status
	/// </summary>
	public interface IHdStatusCallback : IHdSessionCallback, IHdEmailCallback, IHdSnmpCallback, IHdApiCallback, IOpcCallback, IHdCertificateCallback, IHdTransferCallback
	{
	}
}
