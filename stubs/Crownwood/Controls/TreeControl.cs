// Stand-in for Crownwood.DotNetMagic.Controls.TreeControl/Node: a WinForms TreeView of Nodes raising NodeEventHandler events.
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Controls
{
	public delegate void NodeEventHandler(TreeControl tc, NodeEventArgs e);

	public enum SelectMode
	{
		Single
	}

	public enum ClickExpandAction
	{
		None
	}

	public class NodeEventArgs : System.EventArgs
	{
		public NodeEventArgs(Node node)
		{
			Node = node;
		}

		public Node Node { get; }
	}

	public class NodeCollection : IEnumerable
	{
		private readonly TreeNodeCollection nodes;

		internal NodeCollection(TreeNodeCollection nodes)
		{
			this.nodes = nodes;
		}

		public int Count => nodes.Count;

		public Node this[int index] => (Node)nodes[index];

		public void Add(Node node)
		{
			nodes.Add(node);
			(node.TreeView as TreeControl)?.ShowImages(node);
		}

		public void Insert(int index, Node node)
		{
			nodes.Insert(index, node);
			(node.TreeView as TreeControl)?.ShowImages(node);
		}

		public void Clear()
		{
			nodes.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return nodes.GetEnumerator();
		}
	}

	public class Node : TreeNode
	{
		private Image image;

		public Node(string text)
			: base(text)
		{
		}

		public Node(string text, int imageIndex)
			: base(text, imageIndex, imageIndex)
		{
		}

		// An image of its own, shown in place of the image list entry.
		public Image Image
		{
			get { return image; }
			set
			{
				image = value;
				(TreeView as TreeControl)?.ShowImages(this);
			}
		}

		// The key the tree's owner gives the node.
		public object Key { get; set; }

		public new Node Parent => base.Parent as Node;

		public new NodeCollection Nodes => new NodeCollection(base.Nodes);

		// A node is shown while it hangs in a tree.
		public bool Visible => TreeView != null;

		public void Select()
		{
			if (TreeView != null)
				TreeView.SelectedNode = this;
		}
	}

	public class TreeControl : TreeView
	{
		public new event NodeEventHandler AfterSelect;
		public new event NodeEventHandler AfterExpand;
		public new event NodeEventHandler AfterCollapse;

		public bool AutoEdit { get; set; }
		public ClickExpandAction DoubleClickExpand { get; set; }
		public NodeCollection HideLineNodes { get; set; }
		public Color HotBackColor { get; set; }
		public Color HotForeColor { get; set; }
		public Color SelectedNoFocusBackColor { get; set; }
		public SelectMode SelectMode { get; set; }
		public bool SelectOnGotFocus { get; set; }

		public bool HotTrack
		{
			get { return HotTracking; }
			set { HotTracking = value; }
		}

		public new NodeCollection Nodes => new NodeCollection(base.Nodes);

		// Mono keeps the selected node of a cleared tree though it left the tree; WinForms has none.
		public new Node SelectedNode
		{
			get { return base.SelectedNode is Node node && node.TreeView == this ? node : null; }
			set { base.SelectedNode = value; }
		}

		// One node at a time is selected here, so the focus is on the selected node.
		public Node FocusNode
		{
			get { return SelectedNode; }
			set { SelectedNode = value; }
		}

		// Nodes with an image of their own get it added to the image list.
		internal void ShowImages(Node node)
		{
			if (node.Image != null)
			{
				if (ImageList == null)
					ImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
				ImageList.Images.Add(node.Image);
				node.ImageIndex = node.SelectedImageIndex = ImageList.Images.Count - 1;
			}
			foreach (Node child in node.Nodes)
				ShowImages(child);
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			AfterSelect?.Invoke(this, new NodeEventArgs(e.Node as Node));
		}

		protected override void OnAfterExpand(TreeViewEventArgs e)
		{
			base.OnAfterExpand(e);
			AfterExpand?.Invoke(this, new NodeEventArgs(e.Node as Node));
		}

		protected override void OnAfterCollapse(TreeViewEventArgs e)
		{
			base.OnAfterCollapse(e);
			AfterCollapse?.Invoke(this, new NodeEventArgs(e.Node as Node));
		}
	}
}
