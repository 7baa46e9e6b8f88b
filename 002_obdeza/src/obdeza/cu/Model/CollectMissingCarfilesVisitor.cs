/*
 * Visitor that walks a league or cup tree and collects the carfiles whose files are not found
 * under the sim path combined with the cup's relative path. League and cup visits do nothing, so
 * only carfiles are checked.
 */
using System.Collections.Generic;
using System.IO;

namespace obdeza.cu.Model
{
    public class CollectMissingCarfilesVisitor : NodeVisitor
    {
        private List<Carfile> _missingCarfiles = new List<Carfile>();

        public List<Carfile> MissingCarfiles
        {
            get { return _missingCarfiles; }
        }

        private string _iRacingPath = string.Empty;

        public CollectMissingCarfilesVisitor(string iRacingPath)
        {
            _iRacingPath = iRacingPath;
        }

        public override void VisitLeague(League league)
        {

        }

        public override void VisitCup(Cup cup)
        {

        }

        public override void VisitCarfile(Carfile cf)
        {
            string cupPath = Path.Combine(_iRacingPath, cf.Cup.RelativePath);

            // A carfile with an empty file list is checked through one file named after its member
            // id, for example "<sim>\<cup>\123".
            if (cf.Files.Length == 0) // Altes Carfile (2.2.2)
            {
                if (!File.Exists(Path.Combine(cupPath, cf.MemberID))) _missingCarfiles.Add(cf);
            }
            else // Neues Carfile
            {
                bool missingFileEntry = false;

                // A carfile counts as missing if any one of its listed files is absent. The loop
                // checks every file even after one is missing, which gives the same result.
                foreach (string file in cf.Files)
                {
                    if (!File.Exists(Path.Combine(cupPath, file))) missingFileEntry = true;
                }

                if (missingFileEntry) _missingCarfiles.Add(cf);
            }
        }
    }
}
