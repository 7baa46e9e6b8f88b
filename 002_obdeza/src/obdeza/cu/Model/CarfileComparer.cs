/*
 * Sorts car files. A null x comes first, then files not present locally come before local ones,
 * and ties are ordered by their lower-cased ToString text.
 */
using System;
using System.Collections.Generic;

namespace obdeza.cu.Model {
    public class CarfileComparer : IComparer<Carfile> {
        public int Compare(Carfile x, Carfile y) {
            if (x == null) {
                return -1;
            }
            if (y == null) {
                return 1;
            }

            if (x.ExistsLocaly && !y.ExistsLocaly) {
                return 1;
            }
            if (!x.ExistsLocaly && y.ExistsLocaly) {
                return -1;
            }
            return x.ToString().ToLower().CompareTo(y.ToString().ToLower());
        }
    }
}
