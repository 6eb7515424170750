namespace VelvaLin.SaveGameSystem
{
    /// <summary>A tree of values like the save tree's, kept apart from it (an item written out as one object).</summary>
    public class SGJsonNode : SGNode
    {
        public SGJsonNode() { }

        private SGJsonNode(string key) : base(key) { }

        /// <summary>The child of that key as a node of this kind, made if missing; a plain child of that key is replaced in place by one with its value and children.</summary>
        public SGJsonNode GetJsonNode(string key)
        {
            SGNode child = FindChildNodeOrNull(key);
            if (child is SGJsonNode node)
                return node;

            // The plain child's data and children are carried over, so nothing stored under the
            // key is lost.
            node = new SGJsonNode(key) { data = child?.data };
            if (child == null)
                childs.Add(node);
            else
            {
                node.childs.AddRange(child.childs);
                // Replaced at the same index, so sibling order stays the same.
                childs[childs.IndexOf(child)] = node;
            }
            return node;
        }
    }
}
