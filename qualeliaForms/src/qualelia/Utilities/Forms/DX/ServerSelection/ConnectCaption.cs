namespace qualelia.Utilities.Forms.DX.ServerSelection
{
	/// <summary>
	/// The caption of a server selector's connect button: ConnectOpen offers to connect and
	/// open the chosen server.
	/// </summary>
	public enum ConnectCaption
	{
		ConnectOpen
	}
}
