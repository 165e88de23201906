/*
 * Shows server certificates in a grid, acting as its own controls host and as the root of the
 * certificate tree. Loading happens only when hdstatcf.hdstatag?.hdstataj is present and its
 * hdstatd() on the hdstatn view returns true. This check is made in the constructor, in Reload and
 * again each time the child items are enumerated. Each dictionary entry from the proxy becomes one
 * leaf item holding a single certificate info, and the root itself holds none.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using qualelia.CertificateStore;
using qualelia.CertificateStore.Forms;
using qualelia.HD.Common;
using qualelia.HD.Common.Status.Utils;
using qualelia.Logging.Abstractions;
using Microsoft.Extensions.Logging;

namespace hdStat.Build.Package
{
  /// <summary>
  /// Control to display certificate information in a grid.
  /// </summary>
  /// <seealso cref="CertificatesGrid" />
  /// <seealso cref="ICertificateControlsHost" />
  /// <seealso cref="ICertifiable" />
  public class ServerCertificatesGrid : CertificatesGrid, ICertificateControlsHost, ICertifiable
  {
    private readonly ILogger logger = new QualeliaLogger("brameDex", qualelia.Logging.qualeliaLogger.Logger);
    private readonly ContextMenuStrip popupMenu = new();

    /// <summary>
    /// Runs once for the type, before the first instance is created, so the serializer's
    /// cryptographer is set before any grid loads.
    /// </summary>
    static ServerCertificatesGrid()
    {
      CertificateStoreSerializer.Crypt =
        qualelia.HD.Common.Status.Utils.CertificateStoreCryptographer.Instance;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ServerCertificatesGrid"/> class.
    /// </summary>
    public ServerCertificatesGrid()
    {
      // Registers this instance as host before LoadGrid runs, since the grid reads its proxy and
      // root through the host.
      SetControlsHost(this);

      var proxy = hdstatcf.hdstatag?.hdstataj;

      if (proxy == null || !((hdstatn)proxy).hdstatd())
        return;

      try
      {
        // Any exception from loading is discarded, so construction succeeds even when the grid
        // stays empty.
        LoadGrid(0);
      }
      catch
      {
      }
    }

    public void Reload()
    {
      try
      {
        var proxy = hdstatcf.hdstatag?.hdstataj;

        if (proxy == null || !((hdstatn)proxy).hdstatd())
          return;

        // Re-enabling happens only when the same check passes; otherwise the state set by Disable
        // stays.
        Enabled = true;

        try
        {
          LoadGrid(0);
        }
        catch
        {
        }
      }
      catch (Exception)
      {
      }
    }

    internal void Disable()
    {
      Enabled = false;
    }

    #region ICertificateControlsHost

    public ICertificateManagerProxy CertificateManagerProxy => hdstatcf.hdstatag.hdstataj;

    public bool IsReadOnly => false;

    /// <inheritdoc />
    public IWin32Window Instance => this;

    /// <inheritdoc />
    public ILogger Logger => logger;

    /// <inheritdoc />
    public ContextMenuStrip PopupMenu => popupMenu;

    /// <inheritdoc />
    public ICertifiable CertificateInfoRoot => this;

    /// <inheritdoc />
    public List<int> UsageCategories => null;

    /// <inheritdoc />
    public void ManageCertificates()
    {
    }

    public void JumpToCertificateInfoNode(string nodeName)
    {
    }

    /// <inheritdoc />
    public string LocalizeDisplayName(string displayName)
    {
      return displayName;
    }

    #endregion

    #region ICertifiable

    /// <inheritdoc />
    public IEnumerable<ICertifiable> GetCertifiableChildItems()
    {
      var result = new List<ICertifiable>();
      var proxy = hdstatcf.hdstatag?.hdstataj;

      // This is an iterator, so the check and the dictionary read run when the result is
      // enumerated, not when the method is called.
      if (proxy == null || !((hdstatn)proxy).hdstatd())
        yield break;

      var dict = proxy.hdstatad();

      if (dict == null)
        yield break;

      // Each iteration captures its own item, so each forwarder's getter returns that entry's
      // value. A dictionary with two entries yields two leaf items.
      foreach (var item in dict)
        yield return new CertifiableItem(new CertificateInfoForwarder(() => item.Value,
          _ => { }, CertificateRequirement.Recommended, item.Key));
    }

    /// <summary>
    /// Leaf node: it has no children and exposes exactly the one certificate info it was given.
    /// </summary>
    private class CertifiableItem : ICertifiable
    {
      private readonly ICertificateInfo certificateInfo;

      public CertifiableItem(ICertificateInfo info)
      {
        certificateInfo = info;
      }

      /// <inheritdoc />
      public IEnumerable<qualelia.CertificateStore.ICertifiable> GetCertifiableChildItems()
      {
        yield break;
      }

      /// <inheritdoc />
      public IEnumerable<ICertificateInfo> GetCertificateInfo()
      {
        yield return certificateInfo;
      }
    }

    /// <inheritdoc />
    public IEnumerable<ICertificateInfo> GetCertificateInfo()
    {
      // The root exposes certificates only through its child items, never directly.
      yield break;
    }

    #endregion
  }
}
