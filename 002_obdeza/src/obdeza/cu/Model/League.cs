/*
 * Root model node for a league. It is a composite of cups with an id, names, the user and password
 * used at login, the minimum client version, and the server data provider assigned at login. A
 * visit passes every cup, and through each cup its carfiles, to the visitor before the league, so
 * the league is visited last.
 */
using obdeza.cu.DataProvider;
using System;

namespace obdeza.cu.Model
{
    public class League : Composite
    {
        private Guid _id;

        public Guid Id { get { return _id; } }
        public string Name { get; } = string.Empty;
        public string NameShort { get; } = string.Empty;
        public ServerDataProvider ServerDataProvider { get; set; }
        public Version MinVersion { get; set; }
        public string User { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;

        public League(string name, string nameShort)
        {
            _id = Guid.NewGuid();
            Name = name;
            NameShort = nameShort;
        }

        public League(Guid id, string name, string nameShort)
        {
            _id = id;
            Name = name;
            NameShort = nameShort;
        }

        public override string ToString()
        {
            return Name + " (" + NameShort + ")";
        }

        public override void GetNodeVisitor(NodeVisitor visitor)
        {
            foreach (Cup cup in this) cup.GetNodeVisitor(visitor);
            visitor.VisitLeague(this);
        }
    }
}
