/*
 * Wraps a remote browse channel so callers can list drives, directories and files, fetch images,
 * and check or delete files on a server. The constructor opens the channel and probes it with one
 * version call; if that call fails or throws, the channel is closed and the field is set to null.
 * Each query method forwards to the channel and turns any exception, including a call after
 * disposal, into null or false, so a failed call looks the same as a negative answer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ServiceModel;
using qualelia.HD.Common;

[CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Reentrant)]
internal class HdBrowseClient : IDisposable
{
    private IHdBrowseContract hd;

    public HdBrowseClient(string server, int port)
    {
        HdSingletonConstants consts = new HdSingletonConstants(port);

        try
        {
            hd = HdServiceHelper.CreateChannel<IHdBrowseContract>(server, "HdBrowseService", consts, false);

            //only sent a call on version, if it does not work close everything
            string ver = "0";
            // A false reply is handled like a connection failure: the channel is released and
            // later calls return null or false.
            if (!hd.IsValidVersion(ver)) Dispose();
        }
        catch
        {
            this.Dispose();
        }
    }

    public void Dispose()
    {
        if (hd != null)
        {
            ICommunicationObject commObject = hd as ICommunicationObject;
            try
            {
                commObject.Close();
            }
            catch
            {
                // Close can throw on a faulted channel; Abort tears it down without waiting.
                commObject.Abort();
            }

            // Clearing the field makes a second Dispose do nothing.
            hd = null;
        }
    }

    public List<HdDriveInfo> GetDrives()
    {
        List<HdDriveInfo> retVal = null;
        try
        {
            // After disposal this yields null directly; the other wrappers reach the same result
            // through their catch.
            retVal = hd?.GetDrives();
        }
        catch { }
        return retVal;
    }

    public List<string> GetDirectories(string dir)
    {
        List<string> retVal = null;
        try
        {
            retVal = hd.GetDirectories(dir);
        }
        catch { }
        return retVal;
    }

    public List<string> GetFiles(string dir)
    {
        List<string> retVal = null;
        try
        {
            retVal = hd.GetFiles(dir);
        }
        catch { }
        return retVal;
    }

    public Bitmap GetImage(string dir)
    {
        Bitmap retVal = null;
        try
        {
            retVal = hd.GetImage(dir);
        }
        catch { }
        return retVal;
    }

    public bool FileExists(string file)
    {
        try
        {
            return hd.FileExists(file);
        }
        catch { }

        return false;
    }

    public bool Delete(string file)
    {
        try
        {
            return hd.Delete(file);
        }
        catch { }

        return false;
    }

    public bool DirExists(string dir)
    {
        try
        {
            return hd.DirExists(dir);
        }
        catch { }

        return false;
    }

}
