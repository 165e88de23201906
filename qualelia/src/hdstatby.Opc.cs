using System.Collections.Generic;
using qualelia.HD.Common;
using qualelia.HD.Common.Status;

/// <summary>
/// The OPC UA calls of the status service that the OPC UA tab (hdstatcq) makes, each through
/// Invoke like the others (null when not connected).
/// </summary>
partial class hdstatby
{
    public OpcGeneralInfo hdstatr(HdUser user)
    {
        return Invoke(() => statusContract.GetOpcGeneralInfo(user));
    }

    public OpcLogInfo hdstats(HdUser user, long startServerLogStamp, long startRequestLogStamp)
    {
        return Invoke(() => statusContract.GetOpcLogInfo(user, startServerLogStamp, startRequestLogStamp));
    }

    public OpcNode hdstatt(HdUser user)
    {
        return Invoke(() => statusContract.GetOpcMainStoragesFolder(user));
    }

    public OpcNode hdstatu(HdUser user)
    {
        return Invoke(() => statusContract.GetOpcMountedStoragesFolder(user));
    }

    public OpcConfig hdstatx(HdUser user)
    {
        return Invoke(() => statusContract.GetOpcConfig(user));
    }

    public List<OpcProperty> hdstaty()
    {
        return Invoke(() => statusContract.GetAvailableOpcPreferences());
    }
}
