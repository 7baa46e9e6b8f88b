/*
 * One callback per node type; each node's GetNodeVisitor calls the matching one.
 */
namespace obdeza.cu.Model
{
    public abstract class NodeVisitor
    {
        public abstract void VisitLeague(League league);
        public abstract void VisitCup(Cup cup);
        public abstract void VisitCarfile(Carfile cf);
    }
}
