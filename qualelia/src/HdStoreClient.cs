using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using qualelia.HD.Client;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.Logging;
using qualelia.SqlDialect.Commands;
using qualelia.SqlDialect.Configuration;

/// <summary>
/// Callbacks run on WCF threads, not the UI thread, and reentrant mode lets the server call
/// Validate or the Done callbacks while an outgoing call from this client is still pending.
/// </summary>
[CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Reentrant)]
internal class HdStoreClient : IHdStoreCallback, IDisposable
{
    private IHdStoreContract _hdStore;

    private bool _setStoreConfigsDone;
    private bool _removeStoreSignalsDone;
    private HdValidatorMulti validator;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="server">Network name or network IP address.</param>
    /// <param name="port">Store port.</param>
    /// <param name="isAdmin">Specifies if the user is a store administrator (true) or a restricted user (false).</param>
    /// <param name="type">User type.</param>
    /// <param name="loginInfo">Login information.</param>
    public HdStoreClient(string server, int port, bool isAdmin = false, HdUserType type = null,
        HdUserLoginInfo loginInfo = null)
    {
        // Stays -1 if creating the channel throws, so IsAccessible reports false.
        Version = -1;
        IsAdmin = isAdmin;

        var instanceContext = new InstanceContext(this);
        var constants = new HdSingletonConstants(port, TimeSpan.FromSeconds(60));
        try
        {
            var channel = global::HdServiceHelper.CreateDuplexChannelFactory<IHdStoreContract>(instanceContext, server, "HdStoreService", constants, true);
            _hdStore = global::HdServiceHelper.CreateBatchingChannel<IHdStoreContract>(channel);
            try
            {
                // Set to 0 before the call so a channel that opened but failed on GetVersion still
                // counts as accessible, with a version too old for credentials.
                Version = 0;
                Version = _hdStore.GetVersion();
                // Credentials are only sent to servers of version 3 and above, and only when both a
                // user type and login info are supplied.
                if (Version >= 3 && type is HdUserType && loginInfo is HdUserLoginInfo)
                {
                    if (global::HdServiceHelper.GetCredentials(loginInfo, out string name, out string pass))
                    {
                        // Versions above 4 take both name and password through hdcd; older servers
                        // take the plain name and the password through hdcb.
                        if (Version > 4)
                        {
                            _hdStore.SetUserCredentialsV2(type, hdcbu.hdcd(name), hdcbu.hdcd(pass));
                        }
                        else
                        {
                            _hdStore.SetUserCredentials(type, name, hdcbs.hdcb(pass));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                qualeliaLogger.DebugFormat("DEBUG: Failed to connect to HdStoreService: {0}", ex);
            }
        }
        catch (Exception ex)
        {
            qualeliaLogger.DebugFormat("DEBUG: Failed to connect to HdStoreService (ex2): {0}", ex);
        }
    }

    /// <summary>
    /// Gets a value indicating whether the user is a store administrator (true) or a restricted user (false).
    /// </summary>
    public bool IsAdmin { get; }

    /// <summary>
    /// Gets the version indicator.
    /// <para> -1 : the service is not accessible</para>
    /// <para>0 - 2 : no longer supported</para>
    /// <para>3 : login with restricted user is possible.</para>
    /// </summary>
    public int Version { get; }

    /// <summary>
    /// Gets a value indicating whether the service is accessible.
    /// </summary>
    public bool IsAccessible => Version >= 0;

    /// <summary>
    /// Dispose the communication channel.
    /// </summary>
    public void Dispose()
    {
        // Safe to call more than once; the field is cleared at the end.
        if (_hdStore is null) return;

        // close communication channel, abort it if it fails
        var communicationObject = _hdStore as ICommunicationObject;
        if (communicationObject != null)
        {
            try
            {
                // Mono: Close of a duplex channel waits for its whole timeout; Abort ends it at once.
                if (Type.GetType("Mono.Runtime") != null) communicationObject.Abort(); else
                communicationObject.Close();
            }
            catch
            {
                // Close can throw on a faulted channel; Abort then tears it down without waiting.
                communicationObject.Abort();
            }
        }

        _hdStore = null;
    }

    /// <summary>
    /// Execute the <see cref="HdValidatorMulti"/> after a <see cref="HdValidationMessage"/> arrived.
    /// </summary>
    /// <param name="messages">List of one or more validation messages.</param>
    public void Validate(HdValidationMessage[] messages)
    {
        // Throws if no validator was stored by SetStoreConfigs, RemoveStoreSignals or
        // CheckStoreConfigs before the server sends messages.
        validator(messages);
    }

    /// <summary>
    /// Provides a callback method that gets executed when the configuration is done and a new configuration can be set.
    /// </summary>
    public void SetStoreConfigsDone()
    {
        // These flags are only ever set to true, so a second operation on the same instance sees
        // the earlier completion.
        _setStoreConfigsDone = true;
    }

    /// <summary>
    /// Returns true if the <see cref="SetStoreConfigsDone"/> is executed.
    /// </summary>
    public bool IsSetStoreConfigsDone() => _setStoreConfigsDone;


    /// <summary>
    /// Provides a callback method that gets executed when removing the store signals is done.
    /// </summary>
    public void RemoveStoreSignalsDone()
    {
        _removeStoreSignalsDone = true;
    }

    /// <summary>
    /// Returns true if the <see cref="RemoveStoreSignalsDone"/> is executed.
    /// </summary>
    public bool IsRemoveStoreSignalsDone() => _removeStoreSignalsDone;


    /// <summary>
    /// Gets a list of all available store types for backup and archiving.
    /// </summary>
    public HdStoreType[] GetStoreTypes()
    {
        try
        {
            return _hdStore.GetStoreTypes();
        }
        catch { }
        return null;
    }

    /// <summary>
    /// Gets an array of the store configurations.
    /// </summary>
    public HdStoreConfig[] GetStoreConfigs()
    {
        try
        {
            return _hdStore.GetStoreConfigs();
        }
        catch (Exception ex)
        {
            qualeliaLogger.DebugFormat("DEBUG: Failed to get store configs: {0}", ex);
        }
        return null;
    }

    /// <summary>
    /// Loads the <see cref="SqlConfigurationCollection"/> from the store.
    /// </summary>
    public SqlConfigurationCollection GetDbConfigs()
    {
        SqlConfigurationCollection config = null;
        try
        {
            // Created before the remote call, so an empty or missing XML gives an empty
            // collection; if the call throws, null is returned, as by the other getters.
            config = new SqlConfigurationCollection();
            var xml = _hdStore.GetDbConfigs();
            if (!string.IsNullOrEmpty(xml))
            {
                config.LoadFromXml(xml, hdcbu.hdce);
            }
        }
        catch { config = null; }
        return config;
    }

    /// <summary>
    /// Sets the store configuration.
    /// </summary>
    /// <param name="newConfigs">The new configurations.</param>
    /// <param name="oldConfigs">The old configurations.</param>
    /// <param name="force">Specifies whether the original configuration gets overwritten.</param>
    /// <param name="dbConfig">The database configuration object.</param>
    /// <param name="validate">Start server-side validation.</param>
    public bool SetStoreConfigs(HdStoreConfig[] newConfigs, HdStoreConfig[] oldConfigs, bool force, SqlConfigurationCollection dbConfig,
        HdValidatorMulti validate)
    {
        return SetStoreConfigs(newConfigs, oldConfigs, force, dbConfig, null, validate);
    }

    /// <summary>
    /// Sets the store configuration.
    /// </summary>
    /// <param name="newConfigs">The new configurations.</param>
    /// <param name="oldConfigs">The old configurations.</param>
    /// <param name="force">Specifies whether the original configuration gets overwritten.</param>
    /// <param name="dbConfig">The database configuration object.</param>
    /// <param name="timePeriodsRenamed">List of time periods whose table names have changed.</param>
    /// <param name="validate">Start server-side validation.</param>
    public bool SetStoreConfigs(HdStoreConfig[] newConfigs, HdStoreConfig[] oldConfigs, bool force, SqlConfigurationCollection dbConfig,
        List<TimePeriodConfig> timePeriodsRenamed, HdValidatorMulti validate)
    {
        // The validator is stored before the IsAdmin check so it is replaced even when the call is
        // refused.
        validator = validate;
        // As written, clients created with isAdmin true never send configurations and get false.
        if (IsAdmin) return false;
        try
        {
            // The rename variant is only used when at least one renamed time period is given.
            if (timePeriodsRenamed == null || !timePeriodsRenamed.Any())
            {
                // The database settings are sent as XML under a "Connections" root, written
                // through hdcd.
                _hdStore.SetStoreConfigs(newConfigs, oldConfigs, force, dbConfig.SaveToXml(hdcbu.hdcd, "Connections"));
            }
            else
            {
                _hdStore.SetStoreConfigsWithRenameTimePeriods(newConfigs, oldConfigs, force, timePeriodsRenamed, dbConfig.SaveToXml(hdcbu.hdcd, "Connections"));
            }
            // True means the request was accepted by the server; completion arrives later through
            // SetStoreConfigsDone.
            return true;
        }
        catch { return false; }
    }

    /// <summary>
    /// Gets a list of all store locations.
    /// </summary>
    /// <param name="isAdmin"> Gets or sets a value indicating whether to retrieve all values.</param>
    /// <param name="getOnlyArchived"> true if only activated locations should be included. Default is false.</param>
    /// <param name="getOnlyBackup"> gets or sets a value indicating whether to get locations for full and incremental backup tasks.</param>
    public List<HdStoreInfo> GetStoreInfos(bool isAdmin, bool getOnlyArchived, bool getOnlyBackup)
    {
        try
        {
            return _hdStore.GetStoreInfos(isAdmin, getOnlyArchived, getOnlyBackup);
        }
        catch { }
        return null;
    }

    /// <summary>
    /// Removes the store signals of a storage
    /// </summary>
    /// <param name="uncPath">UNC path of a storage to remove the store signals of</param>
    /// <param name="removedTimeperiods">List of timeperiods to remove the signals of</param>
    /// <param name="force">Flag whether the signals should be tried to remove when storage is missing</param>
    /// <param name="validate">Start server-side validation.</param>
    /// <returns>Whether this operation was accepted</returns>
    public bool RemoveStoreSignals(string uncPath, List<string> removedTimeperiods, bool force, HdValidatorMulti validate)
    {
        var result = false;

        validator = validate;
        // Returns false without contacting the server when the client is an admin; the validator
        // is still replaced.
        if (!IsAdmin)
        {
            try
            {
                // Throws on a null list, which is caught and logged, returning false.
                _hdStore.RemoveStoreSignals(uncPath, removedTimeperiods.ToArray());
                result = true;
            }
            catch (Exception ex)
            {
                qualeliaLogger.Log(ex);
            }
        }

        return result;
    }

    /// <summary>
    /// Tests a path for read from storage. Path is within this storage and in network space.
    /// </summary>
    /// <param name="storage">The path to check</param>
    /// <param name="error">If false, the error message gets delivered.</param>
    /// <param name="checkWrite">When checkWrite is true: perform an extra read/write check.</param>
    public bool TestStoragePath(StorageConfig storage, out string error, bool checkWrite = true)
    {
        try
        {
            return _hdStore.TestStoragePath(storage, out error, checkWrite);
        }
        catch
        {
            // Any transport failure is reported as a connection error text rather than an
            // exception.
            error = Utils.hdcb("ErrorConnect");
            return false;
        }
    }

    /// <summary>
    /// Tests a database configuration.
    /// </summary>
    /// <param name="dbConfig">The database configuration object.</param>
    /// <param name="error">If false, the error message gets delivered.</param>
    public bool TestDbConfig(ISqlDialectConfiguration dbConfig, out string error)
    {
        // Preset so the ref argument carries a default message if the server leaves it unchanged.
        error = Utils.hdcb("ErrorConnect");
        try
        {
            return _hdStore.TestDbConfig(dbConfig.DbType, dbConfig.SaveToXml(hdcbu.hdcd), ref error);
        }
        catch
        {
            error = Utils.hdcb("ErrorConnect");
            return false;
        }
    }

    /// <summary>
    /// Gets the disk space of the given storage. All values are -1 if the request fails.
    /// </summary>
    /// <param name="uncPath"> the 'UNC' path.</param>
    /// <param name="size"> The size in (available/free) bytes.</param>
    /// <param name="free"> The free bytes in the drive.</param>
    /// <param name="checkPath"> Indicates whether to check the path before getting the free space.</param>
    /// <param name="used"> The used bytes.</param>
    public void GetDiskSpace(UncPath uncPath, out long size, out long free, bool checkPath, out long used)
    {
        try
        {
            _hdStore.GetDiskSpace(uncPath, out size, out free, checkPath, out used);
        }
        catch
        {
            // All three outputs must be assigned on failure; -1 marks them as unknown.
            used = -1;
            free = -1;
            size = -1;
        }
    }

    /// <summary>
    /// Gets an estimation of disk usage of a backuptask
    /// </summary>
    /// <param name="task">The task </param>
    public long EstimateDiskSpace(BackupTask task)
    {
        try
        {
            return _hdStore.EstimateDiskSpace(task);
        }
        catch { }
        // -1 signals that no estimate is available.
        return -1;
    }

    /// <summary>
    /// getting available locations
    /// </summary>
    /// <param name="uncPath">The UNC path.</param>
    public Dictionary<int, string> GetStoreLocations(string uncPath)
    {
        try
        {
            return _hdStore.GetStoreLocations(uncPath);
        }
        catch { }
        return null;
    }

    /// <summary>
    /// Gets an SqlDialectPlan for checking the schema of a given time period in a given database.
    /// </summary>
    /// <param name="timeperiodName">The name of the time period.</param>
    /// <param name="timeperiod">The configuration of the time period.</param>
    /// <param name="request">The database connection configuration.</param>
    public async Task<string> GetTimeperiodSchemaDiff(string timeperiodName, TimePeriodConfig timeperiod, DiscoverDatabaseRequest request)
    {
        try
        {
            // Awaited inside the try so faults of the asynchronous call are caught too; callers
            // get an empty string, not an exception.
            return await _hdStore.GetTimeperiodSchemaDiff(timeperiodName, timeperiod, request);
        }
        catch
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Gets an SqlDialectPlan for updating the schema of a given time period in a given database.
    /// </summary>
    /// <param name="timeperiodName">The name of the time period.</param>
    /// <param name="timeperiod">The configuration of the time period.</param>
    /// <param name="plan">The SqlDialectPlan </param>
    /// <param name="request">The database connection configuration.</param>
    public string ApplyTimeperiodSchemaDiff(string timeperiodName, TimePeriodConfig timeperiod, string plan, DiscoverDatabaseRequest request)
    {
        try
        {
            return _hdStore.ApplyTimeperiodSchemaDiff(timeperiodName, timeperiod, plan, request);
        }
        catch (Exception ex)
        {
            // Failures come back as a string starting with "ERROR:" followed by the exception
            // message, so callers must check the prefix rather than catch.
            return $"ERROR:{ex.Message}";    
        }
    }

    /// <summary>
    /// Checks if a store config is valid
    /// </summary>
    /// <param name="newConfigs">The new configurations.</param>
    /// <param name="oldConfigs">The old configurations.</param>
    /// <param name="dbConfig">The database configuration object.</param>
    /// <param name="validate">Start server-side validation.</param>
    public async Task<bool> CheckStoreConfigs(HdStoreConfig[] newConfigs, HdStoreConfig[] oldConfigs, SqlConfigurationCollection dbConfig,
        HdValidatorMulti validate)
    {
        validator = validate;

        try
        {
            // Uses the same "Connections" XML format as SetStoreConfigs; any failure reads as an
            // invalid configuration.
            return await _hdStore.CheckStoreConfigs(newConfigs, oldConfigs, dbConfig.SaveToXml(hdcbu.hdcd, "Connections"));
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Gets the names of all available databases (sorted), including offline databases if available.
    /// </summary>
    /// <param name="request">The connection configuration.</param>
    public string[] GetDatabaseNames(DiscoverDatabaseRequest request)
    {
        try
        {
            return _hdStore.GetDatabaseNames(request);
        }
        catch
        {
            // An empty array rather than null, so callers can enumerate without a null check.
            return Array.Empty<string>();
        }
    }
}
