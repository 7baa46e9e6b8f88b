/*
 * Abstract base for a simulator entry. It is a composite with an id, a name and a short name cut
 * to at most eight characters, and ToString shows the short name. It also provides a registry
 * helper that reads a value as a string from either the current-user or the local-machine hive.
 */
using System;
using Microsoft.Win32;

namespace obdeza.cu.Model
{
    public abstract class Sim : Composite
    {
        private Guid _id;
        private string _name = string.Empty;
        private string _nameShort = string.Empty;

        public Guid Id { get { return _id; } }
        public string NameShort { get { return _nameShort; } }
        public string Name { get { return _name; } }

        public Sim(Guid id, string name, string nameShort)
        {
            _id = id;
            _name = name;
            SetNameShort(nameShort);
        }

        public Sim(string name, string nameShort)
        {
            _id = Guid.NewGuid();
            _name = name;
            SetNameShort(nameShort);
        }

        public override string ToString()
        {
            return NameShort;
        }

        private void SetNameShort(string nameShort)
        {
            // For example, "abcdefghij" becomes "abcdefgh", while shorter names are kept as they
            // are. A null nameShort throws here.
            if (nameShort.Length > 8)
            {
                _nameShort = nameShort.Substring(0, 8);
            }
            else
            {
                _nameShort = nameShort;
            }
        }

        internal static string GetValueFromRegistry(string pathToValue, string valueName,
            bool currentUser = false)

        {
            string valueFromRegistry = null;
            RegistryKey hive = null;
            RegistryKey key = null;

            try
            {
                hive = currentUser ? Registry.CurrentUser : Registry.LocalMachine;
                key = hive.OpenSubKey(pathToValue);

                // Gives null when the key or the value is missing, otherwise the value's string
                // form. On success GetValue is called twice.
                valueFromRegistry = (key == null || null == key.GetValue(valueName)) ? null : key.GetValue(valueName).ToString();
            }
            finally
            {
                // Closed in finally, so an exception from OpenSubKey or GetValue still releases
                // both keys.
                if (hive != null) hive.Close();
                if (key != null) key.Close();
            }

            return valueFromRegistry;
        }
    }
}
