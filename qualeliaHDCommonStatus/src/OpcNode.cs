/*
 * Builds a tree of serializable nodes whose NodeId becomes a slash-separated path as nodes are
 * attached with Add. Copy clones a whole subtree, while the copy constructor copies only the
 * node's own fields.
 */
using System.Runtime.Serialization;

namespace qualelia.HD.Common.Status
{
    [DataContract]
    [System.Serializable]
    public class OpcNode
    {
        [DataMember]
        public string NodeId { get; set; }
        [DataMember]
        public string DisplayName { get; set; }
        [DataMember]
        public string BrowseName { get; set; }
        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public OpcNodeType NodeType;
        [DataMember]
        public System.Collections.Generic.List<OpcNode> Children = new System.Collections.Generic.List<OpcNode>();

        public OpcNode()
        {
            NodeType = OpcNodeType.Folder;
        }

        /// <summary>
        /// Children is not copied: the field initializer gives the new node an empty list.
        /// </summary>
        public OpcNode(OpcNode other)
        {
            NodeType = other.NodeType;
            DisplayName = other.DisplayName;
            BrowseName = other.BrowseName;
            Description = other.Description;
            NodeId = other.NodeId;
        }

        /// <summary>
        /// NodeId starts as browseName unchanged, even when it is null, while the other strings
        /// fall back to empty.
        /// </summary>
        public OpcNode(string browseName, string displayName, string description = "", OpcNodeType type = OpcNodeType.Folder)
        {
            BrowseName = browseName ?? "";
            DisplayName = displayName ?? "";
            Description = description ?? "";
            NodeType = type;
            NodeId = browseName;
        }

        /// <summary>
        /// Links this node under parent without touching NodeId, unlike Add, which prefixes the
        /// path.
        /// </summary>
        public void SetParent(OpcNode parent)
        {
            parent.Children.Add(this);
        }

        /// <summary>
        /// Prefixes the NodeId of the child and of every descendant with this node's NodeId.
        /// Example: adding A, which already holds A/B, to Root gives Root/A and Root/A/B. Adding an
        /// already attached node again prefixes it a second time.
        /// </summary>
        public OpcNode Add(OpcNode child)
        {
            void AddParent(OpcNode node, OpcNode parent)
            {
                node.NodeId = parent.NodeId + "/" + node.NodeId;
                foreach (var c in node.Children)
                    AddParent(c, parent);
            };

            Children.Add(child);
            AddParent(child, this);
            return child;
        }

        public OpcNode Copy()
        {
            var n = new OpcNode(this);
            foreach (var c in this.Children)
                n.Children.Add(c.Copy());
            return n;
        }
    }
}
