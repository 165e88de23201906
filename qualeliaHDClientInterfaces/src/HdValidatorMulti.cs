using qualelia.HD.Common;

namespace qualelia.HD.Client.Interfaces
{
    /// <summary>
    /// Receives the validation messages the server sends while it checks a configuration;
    /// HdValidationMessage.Ignore drops them.
    /// </summary>
    public delegate void HdValidatorMulti(HdValidationMessage[] messages);
}
