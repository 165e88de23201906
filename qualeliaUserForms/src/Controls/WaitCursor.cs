/*
 * Shows the wait cursor until Dispose restores the cursor that was current on construction.
 */
using System;
using System.Windows.Forms;

namespace qualelia.User.Forms.Controls
{
	class WaitCursor : IDisposable
	{
		private Cursor savedCursor;

		public WaitCursor()
		{
			savedCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
		}

		public void Dispose()
		{
			Cursor.Current = savedCursor;
		}
	}
}
