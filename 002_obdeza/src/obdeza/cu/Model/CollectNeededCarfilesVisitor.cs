/*
 * Visitor that adds every visited Carfile to the result list, which it never clears. It sets
 * ExistsLocaly when the existing list has an entry with the same ID uploaded at the same time or
 * later.
 */
using System.Collections.Generic;

namespace obdeza.cu.Model {
    public class CollectNeededCarfilesVisitor : NodeVisitor {
        private List<Carfile> _result, _existingCarfiles;

        public CollectNeededCarfilesVisitor(ref List<Carfile> carfiles, ref List<Carfile> existingCarfiles) {
            _result = carfiles;
            _existingCarfiles = existingCarfiles;
        }

        public override void VisitLeague(League league) { }
        public override void VisitCup(Cup cup) { }
        public override void VisitCarfile(Carfile cf) {
            bool found = false;
            foreach (Carfile cf_ex in _existingCarfiles) {
                // Only the first entry with a matching ID is checked, and the loop stops there
                // either way. A local copy uploaded earlier leaves the flag untouched.
                if (cf.ID == cf_ex.ID) {

                    if (cf_ex.Uploaded >= cf.Uploaded) {
                        found = true;
                        break;
                    } else
                        break;
                }
            }
            if (found) {
                cf.ExistsLocaly = true;
            }
            _result.Add(cf);
        }
    }
}
