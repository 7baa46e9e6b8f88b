/*
 * Node that keeps its child nodes in a list in insertion order. It offers indexing, a count,
 * enumeration, and virtual Add, Remove and Clear that subclasses can extend.
 */
using System.Collections;
using System.Collections.Generic;

namespace obdeza.cu.Model {
    public class Composite : Node {
        public Node this[int i] {
            get { return _nodes[i]; }
            set { _nodes[i] = value; }
        }

        public int Count {
            get { return _nodes.Count; }
        }

        public IEnumerator GetEnumerator() {

            foreach (Node c in _nodes) {
                yield return c;
            }
        }

        public virtual void Add(Node n) {
            _nodes.Add(n);
        }

        public virtual void Remove(Node n) {
            // Removes only the first child equal to n and does nothing if there is none.
            _nodes.Remove(n);
        }

        public virtual void Clear() {
            _nodes.Clear();
        }

        private List<Node> _nodes = new List<Node>();
    }
}
