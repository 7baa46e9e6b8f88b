using System;
using System.IO;

namespace obdeza.cu {
    public static class Utils {
        /// <summary>
        /// For "setup_4711.sto" the extension is dropped and the text after the last underscore is
        /// parsed, giving 4711. A non-numeric tail gives 0.
        /// </summary>
        public static int ParseMemberID(string memberIdString) {
            string s = Path.GetFileNameWithoutExtension(memberIdString);
            //Trennung in member_ID und Name
            string[] parts = s.Split('_');
            int ret;
            int.TryParse(parts[parts.Length - 1], out ret);
            return ret;
        }
    }
}
