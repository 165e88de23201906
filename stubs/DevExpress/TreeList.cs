// Stands in for DevExpress.XtraTreeList (TreeList, its columns and nodes): a TreeView whose node texts show the values of the visible columns side by side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Columns
{
	public class TreeListOptionsColumn
	{
		public bool AllowEdit { get; set; } = true;
		public bool AllowMove { get; set; } = true;
		public bool AllowSort { get; set; } = true;
		public bool ReadOnly { get; set; }
	}

	public class TreeListOptionsColumnFilter
	{
		public bool AllowFilter { get; set; } = true;
		public bool AllowAutoFilter { get; set; } = true;
	}

	public class TreeListColumn
	{
		private bool visible = true;
		private int visibleIndex = -1;

		public string Name { get; set; }
		public string FieldName { get; set; } = "";
		public string Caption { get; set; }
		/// <summary>
		/// Width, OptionsColumn and OptionsFilter are never read, because this stub has no column
		/// headers, in-place editing or filtering, which DevExpress drives with these settings.
		/// </summary>
		public int Width { get; set; } = 150;
		public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
		public TreeListOptionsColumnFilter OptionsFilter { get; } = new TreeListOptionsColumnFilter();

		public bool Visible
		{
			get => visible;
			set => visible = value;
		}

		public int VisibleIndex
		{
			get => visible ? visibleIndex : -1;
			set
			{
				visibleIndex = value;
				visible = value >= 0;
			}
		}

		internal int OrderKey => visibleIndex < 0 ? int.MaxValue : visibleIndex;

	}

	public class TreeListColumnCollection : Collection<TreeListColumn>
	{
		public void AddRange(TreeListColumn[] columns)
		{
			foreach (var c in columns)
				Add(c);
		}
	}
}

namespace DevExpress.XtraTreeList.Nodes
{
	/// <summary>A node of a tree list: one value per column, child nodes, a tag.</summary>
	public class TreeListNode
	{
		internal readonly TreeNode TreeNode;
		private readonly Dictionary<TreeListColumn, object> values = new Dictionary<TreeListColumn, object>();

		internal TreeListNode(TreeList owner, TreeListNode parent)
		{
			TreeList = owner;
			ParentNode = parent;
			TreeNode = new TreeNode { Tag = this };
			Nodes = new TreeListNodes(owner, this, TreeNode.Nodes);
		}

		private TreeList TreeList { get; }
		public TreeListNode ParentNode { get; }
		public TreeListNodes Nodes { get; }
		public object Tag { get; set; }

		public bool Expanded
		{
			get => TreeNode.IsExpanded;
			set
			{
				if (value)
					TreeNode.Expand();
				else
					TreeNode.Collapse();
			}
		}

		public object GetValue(TreeListColumn column) => column != null && values.TryGetValue(column, out var v) ? v : null;

		public void SetValue(TreeListColumn column, object value)
		{
			values[column] = value;
			TreeList.UpdateText(this);
		}
	}

	public class TreeListNodes : IEnumerable<TreeListNode>
	{
		private readonly TreeList owner;
		private readonly TreeListNode parent;
		private readonly TreeNodeCollection items;

		internal TreeListNodes(TreeList owner, TreeListNode parent, TreeNodeCollection items)
		{
			this.owner = owner;
			this.parent = parent;
			this.items = items;
		}

		public int Count => items.Count;

		public TreeListNode this[int index] => (TreeListNode)items[index].Tag;

		internal TreeListNode Add(object[] values)
		{
			var node = new TreeListNode(owner, parent);
			var columns = owner.Columns;
			for (int i = 0; values != null && i < values.Length && i < columns.Count; i++)
				node.SetValue(columns[i], values[i]);
			items.Add(node.TreeNode);
			owner.UpdateText(node);
			return node;
		}

		internal void Insert(int index, TreeListNode node)
		{
			items.Remove(node.TreeNode);
			items.Insert(Math.Max(0, Math.Min(index, items.Count)), node.TreeNode);
		}

		internal void Remove(TreeListNode node) => items.Remove(node.TreeNode);

		public void Clear() => items.Clear();

		public IEnumerator<TreeListNode> GetEnumerator() => items.Cast<TreeNode>().Select(t => (TreeListNode)t.Tag).ToList().GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}

namespace DevExpress.XtraTreeList
{
	public class TreeListOptionsSelection
	{
		public bool EnableAppearanceFocusedCell { get; set; } = true;
		public bool EnableAppearanceFocusedRow { get; set; } = true;
	}

	public class TreeListOptionsView
	{
		public bool ShowIndicator { get; set; } = true;
	}

	/// <summary>Tree of nodes with one value per column; shown as a TreeView.</summary>
	public class TreeList : UserControl, ISupportInitialize
	{
		private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false, FullRowSelect = true };
		private int unboundLoad;

		public TreeList()
		{
			Controls.Add(tree);
			Nodes = new TreeListNodes(this, null, tree.Nodes);
		}

		public TreeListColumnCollection Columns { get; } = new TreeListColumnCollection();
		public TreeListNodes Nodes { get; }
		/// <summary>
		/// OptionsSelection and OptionsView are only stored here. DevExpress uses them for the
		/// focused row and cell look and for the indicator column.
		/// </summary>
		public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
		public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();

		public object StateImageList
		{
			get => tree.StateImageList;
			// Anything but an ImageList becomes null here, so an ImageCollection shows no state
			// images, while DevExpress accepts both kinds.
			set => tree.StateImageList = value as ImageList;
		}

		/// <summary>Adds a node under <paramref name="parentNode"/> (or at the top) with one value per column.</summary>
		public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
		{
			var values = nodeData as object[] ?? new[] { nodeData };
			return (parentNode?.Nodes ?? Nodes).Add(values);
		}

		public void DeleteNode(TreeListNode node)
		{
			(node.ParentNode?.Nodes ?? Nodes).Remove(node);
		}

		public void SetNodeIndex(TreeListNode node, int index)
		{
			(node.ParentNode?.Nodes ?? Nodes).Insert(index, node);
		}

		public void BeginUnboundLoad()
		{
			if (unboundLoad++ == 0)
				tree.BeginUpdate();
		}

		public void EndUnboundLoad()
		{
			if (unboundLoad > 0 && --unboundLoad == 0)
				tree.EndUpdate();
		}

		public void BeginInit() => BeginUnboundLoad();

		public void EndInit() => EndUnboundLoad();

		private List<TreeListColumn> ShownColumns => Columns.Where(c => c.Visible).Select((c, i) => (c, i)).OrderBy(x => x.c.OrderKey).ThenBy(x => x.i).Select(x => x.c).ToList();

		internal void UpdateText(TreeListNode node)
		{
			// All shown values are joined with two spaces into one node text, rather than drawn in
			// aligned columns as DevExpress does.
			node.TreeNode.Text = string.Join("  ", ShownColumns.Select(c => Convert.ToString(node.GetValue(c))));
		}
	}
}
