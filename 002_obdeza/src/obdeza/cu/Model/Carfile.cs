/*
 * Model node for one uploaded set of car files in a cup. It holds the uploader's member id and
 * name, the list of file names, the publish state and the raw zip bytes in Data. ExtractToSim
 * writes Data to a temporary zip in the target folder, unpacks it there with Zip.ExtractZipFile
 * and then deletes the zip. As a leaf of the visitor tree it only calls VisitCarfile.
 */
using System;
using System.IO;

namespace obdeza.cu.Model
{
    public class Carfile : Node
    {
        private Guid _id;

        public bool ExistsLocaly { get; set; }
        public Guid ID
        {
            get { return _id; }
        }
        public string MemberID { get; set; }
        public Cup Cup { get; set; }
        public string Firstname { get; set; } = string.Empty;
        public string Lastname { get; set; } = string.Empty;
        public DateTime Uploaded { get; set; }
        public bool Published { get; set; }
        public string[] Files { get; set; }
        public byte[] Data { get; set; }

        /// <summary>
        /// A new carfile gets a fresh Guid, an Uploaded date of 1 January 1900 and Published set to
        /// false.
        /// </summary>
        public Carfile(string memberID, Cup cup, string firstname, string lastname, string[] files)
            : this(
            Guid.NewGuid(),
            memberID,
            cup,
            firstname,
            lastname,
            files,
            new DateTime(1900, 1, 1),
            false)
        {
        }

        public Carfile(Guid id, string memberID, Cup cup, string firstname, string lastname, string[] files, DateTime uploaded, bool published)
        {
            // A null cup is rejected here because ExtractToSim and the missing-file visitor read
            // Cup.RelativePath.
            if (cup == null) throw new Exception("Unbekannter Carfiletyp!");

            _id = id;
            Cup = cup;
            MemberID = memberID;
            Firstname = firstname;
            Lastname = lastname;
            Files = files;
            Uploaded = uploaded;
            Published = published;
            ExistsLocaly = false;
        }

        public override string ToString()
        {
            // For example, Lastname "B", Firstname "A" and MemberID "123" give "B, A (123) - "
            // followed by the short date in the current culture.
            string ret = string.Format("{0}, {1} ({2}) - {3}", Lastname, Firstname, MemberID, Uploaded.ToString("d"));

            if (!Published)
            {
                ret += " *nicht freigegeben*";
            }

            return ret;
        }

        /// <summary>
        /// With addRelativePath set, the cup's RelativePath is appended: simPath "C:\sim" and
        /// RelativePath "paint" give "C:\sim\paint". The method returns true on success and throws,
        /// rather than returning false, when Data is null.
        /// </summary>
        public bool ExtractToSim(string simPath, bool addRelativePath)
        {
            string path = simPath;

            if (addRelativePath)
            {
                path = Path.Combine(simPath, Cup.RelativePath);
            }

            return ExtractToSim(path);
        }

        private bool ExtractToSim(string path)
        {
            bool ret = false;

            if (Data != null)
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                // The zip is named after the carfile id, so different carfiles extracted into the
                // same folder use different temporary zips. FileMode.Create overwrites an existing
                // file of that name.
                string zipFile = Path.Combine(path, ID.ToString() + ".zip");

                using (FileStream fs = new FileStream(zipFile, FileMode.Create, FileAccess.Write))
                {
                    fs.Write(Data, 0, Data.Length);
                    // The file must be fully written and closed before ExtractZipFile opens it.
                    fs.Close();
                }

                Zip.ExtractZipFile(zipFile, path);

                // If extraction throws, this line is skipped and the zip stays in the folder.
                File.Delete(zipFile);
                ret = true;
            }
            else throw new Exception("Das Carfile enthält keine Daten!");

            return ret;
        }

        public override void GetNodeVisitor(NodeVisitor visitor)
        {
            visitor.VisitCarfile(this);
        }
    }
}
