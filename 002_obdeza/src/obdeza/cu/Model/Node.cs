/*
 * Base of the model tree. The default visit does nothing, and League, Cup and Carfile override it.
 */
namespace obdeza.cu.Model
{
    public class Node
    {
        public virtual void GetNodeVisitor(NodeVisitor visitor)
        {
        }

        public Node()
        {
        }
    }
}
