using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using qualelia.HD.Client;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.HD.Core;
using qualelia.Logging;
using qualelia.SqlDialect.Configuration;

/// <summary>
/// Factory of the user connections.
/// </summary>
public static class hdcfae
{
    public static hdcfck hdcfa(HdUserType userType)
    {
        return (hdcfck)HdClient.CreateReader(userType);
    }
}

/// <summary>
/// The program's answer in the client's authentication handshake.
/// </summary>
public static class hdcds
{
    public static object hdca(object challenge)
    {
        return HdReaderAuthenticator.GetInfo(challenge);
    }
}

/// <summary>
/// Hides passwords and user names kept in configurations and sent to the server.
/// </summary>
public static class hdcbu
{
    public static string hdcb(string hidden)
    {
        return ObfuscateHelper.Deobfuscate(hidden);
    }

    public static string hdcd(string plain)
    {
        return ObfuscateHelper.Obfuscate(plain);
    }

    public static string hdce(string hidden)
    {
        return ObfuscateHelper.Deobfuscate(hidden);
    }
}

/// <summary>
/// Password encoding of servers before the hidden credentials (store service version 4 and
/// older).
/// </summary>
public static class hdcbs
{
    public static string hdcb(string plain)
    {
        return NonObfuscatedSecurity.Base64Encode(plain);
    }
}

/// <summary>
/// Client of the server's store service (HdStoreService, IHdStoreContract).
/// </summary>
[CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
public class hdcda : IHdStoreCallback, IDisposable
{
    public const string ServiceName = "HdStoreService";

    private readonly IHdStoreContract channel;
    private readonly System.Threading.ManualResetEvent done = new System.Threading.ManualResetEvent(false);
    private HdValidatorMulti validator;

    /// <summary>
    /// Opens the store service of the server; with a user type and login the server gets the
    /// user's credentials.
    /// </summary>
    public hdcda(string host, int port, bool isAdmin, HdUserType type, HdUserLoginInfo loginInfo)
    {
        try
        {
            channel = HdClient.CreateDuplexChannel<IHdStoreContract>(this, host, port, ServiceName);
            string name, password;
            if (type != null && loginInfo != null && HdClient.GetCredentials(loginInfo, out name, out password))
                channel.SetUserCredentials(type, name, hdcbs.hdcb(password));
        }
        catch (Exception ex)
        {
            qualeliaLogger.DebugFormat("Cannot reach the store service of {0}:{1}: {2}", host, port, ex.Message);
        }
    }

    /// <summary>
    /// The store configurations of the server, null when it cannot be asked.
    /// </summary>
    public HdStoreConfig[] hdcd()
    {
        try
        {
            return channel == null ? null : channel.GetStoreConfigs();
        }
        catch (Exception ex)
        {
            qualeliaLogger.DebugFormat("GetStoreConfigs failed: {0}", ex.Message);
            return null;
        }
    }

    /// <summary>
    /// The store types the server offers, null when it cannot be asked.
    /// </summary>
    internal HdStoreType[] GetStoreTypes()
    {
        try
        {
            return channel == null ? null : channel.GetStoreTypes();
        }
        catch (Exception ex)
        {
            qualeliaLogger.DebugFormat("GetStoreTypes failed: {0}", ex.Message);
            return null;
        }
    }

    /// <summary>
    /// The database connections of the stores (empty when the server has none).
    /// </summary>
    internal SqlConfigurationCollection GetDbConfigs()
    {
        var collection = new SqlConfigurationCollection();
        string xml = channel.GetDbConfigs();
        if (!string.IsNullOrEmpty(xml))
            collection.LoadFromXml(xml, hdcbu.hdce);
        return collection;
    }

    internal List<HdStoreInfo> GetStoreInfos(bool online, bool diagnostic, bool mounted)
    {
        return channel.GetStoreInfos(online, diagnostic, mounted);
    }

    /// <summary>
    /// Replaces the store configurations oldConfigs (as read) by newConfigs; the server's
    /// messages go to validator. True when the server reported the configurations set.
    /// </summary>
    internal bool SetStoreConfigs(HdStoreConfig[] newConfigs, HdStoreConfig[] oldConfigs, SqlConfigurationCollection dbConfig, HdValidatorMulti validator)
    {
        this.validator = validator;
        done.Reset();
        channel.SetStoreConfigs(newConfigs, oldConfigs, false, dbConfig.SaveToXml(hdcbu.hdcd, "Connections"));
        return done.WaitOne(TimeSpan.FromSeconds(30));
    }

    public void Dispose()
    {
        HdClient.Abort(channel);
    }

    void IHdStoreCallback.Validate(HdValidationMessage[] messages)
    {
        foreach (var message in messages)
            qualeliaLogger.DebugFormat("Store service: {0}", message.Text);
        validator?.Invoke(messages);
    }

    void IHdStoreCallback.SetStoreConfigsDone()
    {
        qualeliaLogger.DebugFormat("Store service: store configurations set");
        done.Set();
    }

    void IHdStoreCallback.RemoveStoreSignalsDone()
    {
        qualeliaLogger.DebugFormat("Store service: store signals removed");
    }
}

/// <summary>
/// Connections to the shares of UNC paths, counted per share: the first Connect makes the share
/// reachable, the last Disconnect lets it go. Local directories need no connection.
/// </summary>
public class hdcbn
{
    public static readonly hdcbn hdcb = new hdcbn();

    private readonly Dictionary<string, int> shares = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

    private static bool IsUnc(UncPath path)
    {
        return path.Dir != null && path.Dir.StartsWith(@"\\");
    }

    public bool Connect(UncPath path, out string message)
    {
        message = null;
        if (!IsUnc(path))
            return true;
        if (!Directory.Exists(path.Dir))
        {
            message = string.Format("The share {0} cannot be reached", path.Dir);
            return false;
        }
        lock (shares)
        {
            int count;
            shares.TryGetValue(path.Dir, out count);
            shares[path.Dir] = count + 1;
        }
        return true;
    }

    public void Disconnect(UncPath path)
    {
        if (!IsUnc(path))
            return;
        lock (shares)
        {
            int count;
            if (shares.TryGetValue(path.Dir, out count))
            {
                if (count <= 1)
                    shares.Remove(path.Dir);
                else
                    shares[path.Dir] = count - 1;
            }
        }
    }
}
