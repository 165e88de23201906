/*
 * Every property is settable, so a provider fills in a result in place; the extended form also
 * carries a list of signal ids.
 */
using System.Collections.Generic;
using System.Reflection;

namespace qualelia.HD.Client.Interfaces
{
    /// <summary>
    /// Describes a search result returned from a service 
    /// </summary>
    [Obfuscation]
    public interface ISignalSearchResult
    {
        int ProviderId { get; set; }
        string Key { get; set; }
        string Id { get; set; }
        string Name { get; set; }
        string Comment1 { get; set; }
        string Comment2 { get; set; }
        string Module { get; set; }
        string Group { get; set; }
        object Tag { get; set; }
        int ImageIndex { get; set; }
    }

    public interface ISignalSearchResultExtended : ISignalSearchResult
    {
        List<string> SignalIds { get; set; }
    }
}
