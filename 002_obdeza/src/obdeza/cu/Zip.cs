/*
 * Wraps SharpZipLib to pack a list of files into one archive and to unpack an archive into an
 * existing folder. Extraction first opens the archive as a ZipFile only to test it. It then reads
 * the archive again in sequence through ZipInputStream and writes each entry under the target
 * folder once ResolveEntryPath has checked that the entry stays inside it. Both methods report
 * failures as a plain Exception whose message starts with "ZipExtract():" or "ZipCreate():".
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace obdeza.cu
{
    public static class Zip
    {
        /// <summary>
        /// Returns the entry names as stored in the archive, directory entries included, not the
        /// paths written to disk.
        /// </summary>
        public static List<string> ExtractZipFile(string filename, string destPath)
        {
            List<string> ret = new List<string>();
            if (!Directory.Exists(destPath))
            {
                throw new Exception("ZipExtract(): Verzeichnis: " + destPath + " existiert nicht!");
            }

            ZipFile zf;
            try
            {
                // A missing or unreadable archive fails here and is rethrown with only its message
                // kept.
                zf = new ZipFile(filename);
            }
            catch (Exception ex)
            {
                throw new Exception("ZipExtract(): " + ex.Message);
            }

            try
            {
                // TestArchive(true) also checks the entry data, so a damaged archive is rejected
                // before any file is written.
                if (zf.TestArchive(true))
                {
                    using (ZipInputStream zipStream = new ZipInputStream(File.OpenRead(filename)))
                    {
                        ZipEntry entry;
                        while ((entry = zipStream.GetNextEntry()) != null)
                        {
                            string directoryName = Path.GetDirectoryName(entry.Name);
                            string fileName = Path.GetFileName(entry.Name);

                            ret.Add(entry.Name);

                            // Create directory 
                            if (directoryName != string.Empty)
                            {
                                Directory.CreateDirectory(ResolveEntryPath(destPath, directoryName));
                            }

                            if (fileName != string.Empty)
                            {
                                // Write file to disk
                                using (FileStream streamWriter = File.Create(ResolveEntryPath(destPath, entry.Name)))
                                {
                                    int size = 2048;
                                    byte[] data = new byte[2048];
                                    while (true)
                                    {
                                        // Read returns 0 at the end of the current entry, which
                                        // ends the copy. The next GetNextEntry call then moves on
                                        // to the following entry.
                                        size = zipStream.Read(data, 0, data.Length);
                                        if (size > 0)
                                        {
                                            streamWriter.Write(data, 0, size);
                                        }
                                        else
                                        { break; }
                                    }
                                    streamWriter.Close();
                                }
                            }
                        }
                        zipStream.Close();
                    }
                }
                else
                {
                    throw new Exception("ZipExtract(): " + filename + " ist fehlerhaft und kann nicht entpackt werden!");
                }
            }
            finally
            {
                // Closed on every path, also when the test or the extraction throws.
                zf.Close();
            }

            return ret;
        }

        private static string ResolveEntryPath(string destPath, string entryName)
        {
            string baseFull = Path.GetFullPath(destPath);
            // The trailing separator keeps prefix matching exact. Without it, the base "C:\out"
            // would also match "C:\outside\x".
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(Path.Combine(baseFull, entryName));
            // The check is case-insensitive. With destPath "C:\out" and entry "..\a.txt", the path
            // resolves to "C:\a.txt", which does not start with "C:\out\", so the method throws.
            if (!full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception("ZipExtract(): " + entryName + " liegt außerhalb von " + destPath + "!");
            }
            return full;
        }

        public static void CreateZipFile(string[] files, string destFilename)
        {
            try
            {
                
                using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(destFilename)))
                {
                    // Level 9 is the strongest and slowest compression level.
                    zipStream.SetLevel(9);

                    byte[] buffer = new byte[4096];

                    for (int i = 0; i < files.Length; i++)
                    {
                        if (File.Exists(files[i]))
                        {
                            // Entries keep only the file name, so source folders are not stored,
                            // and every entry gets the current time.
                            ZipEntry entry = new ZipEntry(Path.GetFileName(files[i]));
                            entry.DateTime = DateTime.Now;
                            zipStream.PutNextEntry(entry);

                            using (FileStream fs = File.OpenRead(files[i]))
                            {
                                int sourceBytes;

                                do
                                {
                                    // The final read returns 0, so the loop ends with one
                                    // zero-length Write.
                                    sourceBytes = fs.Read(buffer, 0, buffer.Length);
                                    zipStream.Write(buffer, 0, sourceBytes);
                                } while (sourceBytes > 0);
                            }
                        }
                        else
                        {
                            // A missing file stops the whole run. This error, like any other in
                            // the block, is rewrapped below with the "ZipCreate():" prefix.
                            throw new Exception(files[i] + ": Datei existiert nicht!");
                        }
                    }
                    // Finish writes the archive's central directory, which closes off the entry
                    // list.
                    zipStream.Finish();
                    zipStream.Close();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ZipCreate(): " + ex.Message);
            }
        }
    }
}
