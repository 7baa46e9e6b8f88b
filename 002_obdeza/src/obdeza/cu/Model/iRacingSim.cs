using System;
using System.IO;

namespace obdeza.cu.Model
{
    public class iRacingSim : Sim
    {
        public iRacingSim(Guid id, string name, string nameShort) : base(id, name, nameShort)
        {
        }

        public iRacingSim(string name, string nameShort) : base(name, nameShort)
        {
        }

        /// <summary>
        /// Builds "iRacing" under the current user's Documents folder as read from the registry.
        /// </summary>
        public static string GetSimPathFromSystem()
        {
            // If the registry value is missing, the lookup returns null, which is taken as empty, so
            // Path.Combine yields just "iRacing".
            return (
                Path.Combine(
                    GetValueFromRegistry(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders",
                        "Personal", true) ?? string.Empty, @"iRacing"));
        }
    }
}
