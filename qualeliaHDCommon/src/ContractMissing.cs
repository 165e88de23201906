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
	/// Active Directory users known to the server and the directory they come from.
	/// </summary>
	[ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IHdSessionCallback))]
	public interface IHdADUserContract : IHdSessionContract
	{
		[OperationContract(IsInitiating = false, IsTerminating = false)]
		List<PdaClientADUser> GetADUserList();

		/// <summary>
		/// The directory the server's directory users come from; its password travels obfuscated.
		/// </summary>
		[OperationContract(IsInitiating = false, IsTerminating = false)]
		ADConnectionConfig GetADConnectionConfig();

		/// <summary>
		/// Changed, as the users are, after StartEditUser.
		/// </summary>
		[OperationContract(IsInitiating = false, IsTerminating = false)]
		void SetADConnectionConfig(ADConnectionConfig config);
	}
}
