/*
 * Visitor that collects every Carfile it visits into the caller's list and ignores leagues and
 * cups.
 */
using System.Collections.Generic;

namespace obdeza.cu.Model {
    public class CollectCarfilesVisitor : NodeVisitor {
        private List<Carfile> _result;

        public CollectCarfilesVisitor(ref List<Carfile> carfiles) { 
            _result = carfiles;
            // Emptying the shared list here drops any results from an earlier run.
            _result.Clear();
        }
        public override void VisitLeague(League league) { }
        public override void VisitCup(Cup cup) { }
        public override void VisitCarfile(Carfile cf) {
                _result.Add(cf);
        }
    }
}
