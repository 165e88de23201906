/*
 * Shows a grid inherited from hdcfbk as a view that never saves and cannot be edited. On load, it
 * labels the final-value column with the resolved user's name. When that user resolves to an AD
 * final user, it passes the user's name plus its group memberships to the base final-value
 * calculation.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

using qualelia.HD.Common;
using qualelia.HD.Client.Common;
using qualelia.Utility;

using qualelia.HD.Status;

namespace qualelia.HD.Client.PlugIn.Status
{
    internal class hdstatw : hdcfbk
    {
        public hdstatw(hdcfbn owner) : base(owner) { }

        public override void LoadDataSource(object dataSource)
        {
            base.LoadDataSource(dataSource);

            // Uses the raw user's Name when the lookup yields null.
            colFinalValue.ToolTip = ((HdUser)hdstatad.br.hdstata(user))?.UserName ?? user.Name;
            
            // hide the original configuration columns
            colValue.Caption = colFinalValue.Caption;
            colValue.ToolTip = colFinalValue.ToolTip;
            // Only one of the two columns is visible: colValue shows exactly when colFinalValue is
            // hidden.
            colValue.Visible = !colFinalValue.Visible;
        }

        /// <summary>
        /// Empty, so nothing from this view is written back.
        /// </summary>
        public override void SaveDataSource() { }
        
        /// <summary>
        /// Makes all controls read only
        /// </summary>
        /// <param name="readOnly">ignored, the controls are always made read only</param>
        public override void SetReadOnly(bool readOnly)
        {
            base.SetReadOnly(true);
        }

        protected override void UpdateFinalValueColumn()
        {
            PdaClientADFinalUser u = hdstatad.br.hdstata(user) as PdaClientADFinalUser;
            if (u != null)
            {
                List<string> groups = new List<string>();
                // The user's own name goes first, then each group it belongs to; a null MemberOf
                // adds nothing.
                groups.Add(u.UserName);
                if (u.MemberOf != null)
                    groups.AddRange(u.MemberOf);

                CalculateAndShowFinalValue(groups);
            }
        }

        protected override List<PdaClientUser> hdcfh(List<string> names)
        {
            List<PdaClientUser> groups = new List<PdaClientUser>(names.Count);

            List<PdaClientADUser> ads = base.hdcfd.hdcfb();
            // A null AD list yields an empty result.
            if (ads != null)
            {
                foreach (string name in names)
                {
                    // Matches on exact UserName and keeps the first hit. Unmatched names are
                    // dropped, and a name repeated in the input yields repeated entries.
                    PdaClientUser user = ads.Find(u => (u != null) && (u.UserName == name));
                    if (user != null)
                    {
                        groups.Add(user);
                    }
                }
            }

            groups.Sort();

            return groups;
        }
    }
}
