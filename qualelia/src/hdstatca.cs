/*
 * Immutable description of a share: host, share name, path, type flags and owner SID. hdstatk
 * decides from the type flags and the share name whether the share qualifies, and only a
 * qualifying share yields a DirectoryInfo or matches a directory. A share is addressed as a UNC
 * path built from the host, or the local machine name, and the share name.
 */
using System;
using System.IO;

class hdstatca
{
    private readonly string hostname;
    private readonly string shareName;
    private readonly string path;
    private readonly hdstatbz type;
    private readonly string ownerSid;

    public hdstatca(string hostname, string shareName, string path, hdstatbz type, string paddOwnerSid)
    {
        // An exact hdstate type on the share "IPC$" (case-sensitive) also gets the hdstatd flag,
        // which makes hdstatk false.
        if (hdstatbz.hdstate == type && "IPC$" == shareName)
            type = type | hdstatbz.hdstatd;
        
        this.hostname = hostname;
        this.shareName = shareName;
        this.path = path;
        this.type = type;
        this.ownerSid = paddOwnerSid;
    }

    public string hdstatf
    {
        get { return this.hostname; } 
    }
    public string hdstatg
    {
        get { return this.shareName; } 
    }
    public string hdstath
    {
        get { return this.path; } 
    }
    public hdstatbz hdstati
    {
        get { return this.type; }
    }
    public string hdstatj
    {
        get { return this.ownerSid; }
    }

    /// <summary>
    /// Any of hdstatc, hdstatd or hdstatb excludes the share, and a type without hdstate qualifies.
    /// A type with hdstate qualifies only when it equals hdstate exactly and has a share name; for
    /// example, hdstate combined with any other flag is rejected.
    /// </summary>
    public bool hdstatk
    {
        get
        {
            if ((hdstati & hdstatbz.hdstatc) != 0)
                return false;
            if ((hdstati & hdstatbz.hdstatd) != 0)
                return false;
            if ((hdstati & hdstatbz.hdstatb) != 0)
                return false;
            if ((hdstati & hdstatbz.hdstate) == 0)
                return true;
            if (hdstatbz.hdstate == hdstati && !string.IsNullOrEmpty(this.hdstatg))
                return true;
            return false;
        }
    }

    /// <summary>
    /// The UNC form is used when a host is set or the path is empty; the local path is used only
    /// with no host and a non-empty path.
    /// </summary>
    public DirectoryInfo hdstatl
    {
        get
        {
            if (!hdstatk)
                return null;
            if(!string.IsNullOrEmpty(this.hdstatf))
                return new DirectoryInfo(this.ToString());
            if (string.IsNullOrEmpty(this.hdstath))
                return new DirectoryInfo(this.ToString());
            return new DirectoryInfo(this.hdstath);
        }
    }

    public override string ToString()
    {
        // With no host the local machine name is used, so share "data" becomes \\<machine
        // name>\data.
        if(string.IsNullOrEmpty(this.hdstatf))
            return string.Format(@"\\{0}\{1}", Environment.MachineName, this.hdstatg);
        return string.Format(@"\\{0}\{1}", this.hdstatf, this.hdstatg);
    }

    /// <summary>
    /// An empty directory always matches a qualifying share; otherwise the match is a prefix test
    /// on hdstath after lowercasing both values with the current culture.
    /// </summary>
    public bool hdstata(string directory)
    {
        if (!hdstatk)
            return false;
        if (string.IsNullOrEmpty(directory))
            return true;
        return directory.ToLower().StartsWith(hdstath.ToLower());
    }
}
