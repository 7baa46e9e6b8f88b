/*
 * Abstract model node for a cup in a league. It is a composite of Carfile children and has an id,
 * a relative folder path, a name and an enabled flag. Subclasses define the allowed file
 * extensions. A visit passes every child carfile to the visitor before the cup itself.
 */
using System;

namespace obdeza.cu.Model
{
    public abstract class Cup : Composite
    {
        private Guid _id;
        private League _league;
        private string _relPath = string.Empty;
        private string _name = string.Empty;
        private bool _enabled;

        public abstract string[] AllowedFileExtensions { get; }
        public Guid Id { get { return _id; } }

        public League League { get { return _league; } }

        public string RelativePath
        {
            get { return _relPath; }
            set { _relPath = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>
        /// A disabled cup shows with a prefix: name "GT3" gives "INAKTIV: GT3".
        /// </summary>
        public override string ToString()
        {
            if (Enabled)
            {
                return Name;
            }

            return "INAKTIV: " + Name;
        }

        /// <summary>
        /// Used for a cup whose id is already known; the other constructor generates a new Guid.
        /// </summary>
        public Cup(Guid id, League league, string relPath, string name, bool enabled)
        {
            _id = id;
            _league = league;
            _relPath = relPath;
            _name = name;
            _enabled = enabled;
        }

        public Cup(League league, string relPath, string name, bool enabled)
        {
            _id = Guid.NewGuid();
            _league = league;
            _relPath = relPath;
            _name = name;
            _enabled = enabled;
        }

        public override void GetNodeVisitor(NodeVisitor visitor)
        {
            // Children are visited before the cup, so a visitor sees all carfiles before VisitCup.
            // The foreach casts each child to Carfile, so a child of any other type throws
            // InvalidCastException.
            foreach (Carfile cf in this) cf.GetNodeVisitor(visitor);
            visitor.VisitCup(this);
        }
    }
}
