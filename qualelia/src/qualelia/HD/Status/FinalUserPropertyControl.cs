/*
 * Shows a final user's properties read-only: the tooltip and value column come from the resolved
 * user, saving does nothing, and read-only is always forced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;

namespace qualelia.HD.Status
{
	class FinalUserPropertyControl : UserPropertyControl
	{
		public FinalUserPropertyControl(CommandTypes commandType)
			: base(commandType)
		{ }

		public override void LoadDataSource(object o)
		{
			base.LoadDataSource(o);
			colFinalValue.ToolTip = ((HdUser)StatusManager.Instance.TryCreateUser(user))?.UserName ?? user.Name;
			colValue.Caption = colFinalValue.Caption;
			colValue.ToolTip = colFinalValue.ToolTip;
			// The value column stands in for the final value column only when the latter is
			// hidden.
			colValue.Visible = !colFinalValue.Visible;
		}

		public override void SaveDataSource()
		{
		}

		public override void SetReadOnly(bool rights)
		{
			base.SetReadOnly(true);
		}

		protected override void UpdateFinalValueColumn()
		{
			var finalUser = StatusManager.Instance.TryCreateUser(user) as PdaClientADFinalUser;
			if (finalUser != null)
			{
				List<string> list = new List<string>();
				// The user's own name is listed first, followed by any MemberOf groups.
				list.Add(finalUser.UserName);
				if (finalUser.MemberOf != null)
					list.AddRange(finalUser.MemberOf);
				CalculateAndShowFinalValue(list);
			}
		}

		/// <summary>
		/// Names without an exact UserName match in the AD list are dropped; the result is sorted,
		/// and empty when the list is null.
		/// </summary>
		protected override List<PdaClientUser> ResolveUserList(List<string> groupUsers)
		{
			List<PdaClientUser> finalList = new List<PdaClientUser>(groupUsers.Count);
			List<PdaClientADUser> pdaUserList = status.GetADUserList();
			if (pdaUserList != null)
			{
				foreach (string userDispName in groupUsers)
				{
					PdaClientADUser user = pdaUserList.Find(u => u != null && u.UserName == userDispName);
					if (user != null)
						finalList.Add(user);
				}
			}
			finalList.Sort();
			return finalList;
		}
	}
}
