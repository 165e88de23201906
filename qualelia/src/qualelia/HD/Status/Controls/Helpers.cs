using System.Collections.Generic;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using qualelia.HD.Common.Status;

namespace qualelia.HD.Status
{
	/// <summary>
	/// Fills the address-space tree of the OPC UA tab (hdstatcq) from the server's nodes. A tree
	/// node shows name, node id and description of its OPC node and carries the node id as tag.
	/// </summary>
	internal static class Helpers
	{
		/// <summary>
		/// Adds the node with its whole subtree under parent (null: at the top).
		/// </summary>
		public static TreeListNode AddChildren(TreeListNode parent, OpcNode node, TreeList tree)
		{
			TreeListNode treeNode = tree.AppendNode(new object[] { node.DisplayName, node.NodeId, node.Description }, parent);
			treeNode.Tag = node.NodeId;
			foreach (OpcNode child in node.Children)
			{
				AddChildren(treeNode, child, tree);
			}
			return treeNode;
		}

		/// <summary>
		/// The node ids of the expanded nodes, before the tree is rebuilt.
		/// </summary>
		public static HashSet<object> GetExpandedNodeIds(TreeListNodes nodes)
		{
			var ids = new HashSet<object>();
			foreach (TreeListNode node in nodes)
			{
				if (node.Expanded)
				{
					ids.Add(node.Tag);
				}
				ids.UnionWith(GetExpandedNodeIds(node.Nodes));
			}
			return ids;
		}

		/// <summary>
		/// Expands the nodes whose ids were expanded and collapses the others.
		/// </summary>
		public static void CollapseNodeForAddressSpace(HashSet<object> expandedNodeIds, TreeListNodes nodes)
		{
			foreach (TreeListNode node in nodes)
			{
				CollapseNodeForAddressSpace(expandedNodeIds, node.Nodes);
				node.Expanded = expandedNodeIds.Contains(node.Tag);
			}
		}
	}
}
