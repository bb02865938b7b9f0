namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Class NodeContainer
    /// </summary>
    public class NodeContainer
    {
        /// <summary>
        /// The node type
        /// </summary>
        public NodeContainer_NodeType nodeType;
        /// <summary>
        /// The text node
        /// </summary>
        public TextNodeContainer textNode = new TextNodeContainer();
        /// <summary>
        /// The user filled
        /// </summary>
        public bool userFilled;
    }
}
