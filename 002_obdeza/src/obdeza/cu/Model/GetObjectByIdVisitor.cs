/*
 * Visitor that searches a node tree for the league, cup or carfile with a given Guid and stores
 * the match in Result. Result stays null when nothing matches. If several nodes share the id, the
 * last one visited wins.
 */
using System;

namespace obdeza.cu.Model
{
    public class GetObjectByIdVisitor : NodeVisitor
    {
        private Guid _id;
        private Node result;
        public Node Result
        {
            get { return result; }
            set { result = value; }
        }

        public GetObjectByIdVisitor(Guid id)
        {
            _id = id;
        }

        public override void VisitLeague(League league)
        {
            if (league.Id == _id) result = league;
        }

        public override void VisitCup(Cup cup)
        {
            if (cup.Id == _id) result = cup;
        }

        public override void VisitCarfile(Carfile cf)
        {
            if (cf.ID == _id) result = cf;
        }
    }
}
