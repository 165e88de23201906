using System.Collections.Generic;
using System.ServiceModel;

namespace qualelia.HD.Common
{
	public interface IHdMountCallback : IHdSessionCallback
	{
		[OperationContract(IsOneWay = true)]
		void UpdateMounts();

		[OperationContract(IsOneWay = true)]
		void MountMessage(HdValidationMessage msg);
	}

	/// <summary>
	/// Active Directory users known to the server.
	/// </summary>
	[ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IHdSessionCallback))]
	public interface IHdADUserContract : IHdSessionContract
	{
		[OperationContract(IsInitiating = false, IsTerminating = false)]
		List<PdaClientADUser> GetADUserList();
	}
}
