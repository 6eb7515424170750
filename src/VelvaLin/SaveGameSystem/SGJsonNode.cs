namespace VelvaLin.SaveGameSystem
{
    /// <summary>A tree of values like the save tree's, kept apart from it (an item written out as one object).</summary>
    public class SGJsonNode : SGNode
    {
        public SGJsonNode() { }

        private SGJsonNode(string key) : base(key) { }

        /// <summary>The child of that key as a node of this kind, made if missing.</summary>
        public SGJsonNode GetJsonNode(string key)
        {
            if (FindChildNodeOrNull(key) is SGJsonNode node)
                return node;

            node = new SGJsonNode(key);
            childs.Add(node);
            return node;
        }
    }
}
