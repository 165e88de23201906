/*
 * Modal dialog for choosing event signals; ids can be read, set or cleared, and Apply returns tree
 * data.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using qualelia.HD.Common;

namespace qualelia.HD.Client.Interfaces
{
    public interface IHdEventWizard
    {
        List<string> SelectedSignals();
        void SetSignals(List<string> ids);
        void ClearSignals();
        List<ControlEventTreeData> Apply();

        DialogResult ShowDialog(IWin32Window owner);
    }
}
