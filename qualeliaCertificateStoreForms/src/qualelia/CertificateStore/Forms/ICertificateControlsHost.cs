/*
 * Defines the services a hosting form gives certificate controls: the manager proxy, logging, a
 * popup menu, a read-only flag, and callbacks for managing certificates, jumping to nodes and
 * localizing names.
 */
using DevExpress.XtraEditors;
using System.Collections.Generic;
using System.Windows.Forms;

namespace qualelia.CertificateStore.Forms
{
	public interface ICertificateControlsHost
	{
		ICertificateManagerProxy CertificateManagerProxy { get; }

		bool IsReadOnly { get; }

		IWin32Window Instance { get; }

		Microsoft.Extensions.Logging.ILogger Logger { get; }

		ContextMenuStrip PopupMenu { get; }

		ICertifiable CertificateInfoRoot { get; }

		List<int> UsageCategories { get; }

		void ManageCertificates();

		void JumpToCertificateInfoNode(string displayName);

		string LocalizeDisplayName(string id);
	}
}
