/*
 * Writes a single file into a zip archive, and extracts every file entry of an archive into a
 * folder, using java.util.zip streams and EnumerationAdapter to walk the entries. Both methods
 * return false when the key check failed. Input and output errors outside the final validation try
 * block escape to the caller.
 */
using System;
using java.io;
using java.util.zip;

namespace welvaRen.Zip
{
    /// <summary>
    /// 
    /// Zip and Unzip file using java.util.zip
    /// </summary>
    public class wr_Zip2
    {
        private bool lAllow = false;
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="cAllowKey"></param>
        public wr_Zip2(string cAllowKey)
        {
            lAllow = new GalsalorCheck().Check(cAllowKey);
        }

        public bool FileToZip(String cZipFile, String cFileName)
        {
            if (!lAllow)
            {
                return false;
            }

            bool lOk = false;
            String[] cAry1;
            // Only the text after the last backslash becomes the entry name, so "C:\data\a.txt" is
            // stored as "a.txt" with no folders.
            cAry1 = cFileName.Split('\\');
            String zipEntryName = cAry1[cAry1.Length - 1];

            ZipOutputStream oZipOut = new ZipOutputStream(new FileOutputStream(cZipFile));
            ZipEntry e = new ZipEntry(zipEntryName);
            e.setMethod(ZipEntry.DEFLATED);
            oZipOut.putNextEntry(e);

            FileInputStream oFileIn = new FileInputStream(cFileName);
            sbyte[] buf = new sbyte[1024];
            int len;
            while ((len = oFileIn.read(buf, 0, buf.Length)) > 0)
            {
                oZipOut.write(buf, 0, len);
            }
            oFileIn.close();

            oZipOut.closeEntry();

            oZipOut.close();

            // The archive is reopened only to confirm it is readable; lOk reflects that check, not
            // the write itself.
            try
            {
                java.util.zip.ZipFile zf = new java.util.zip.ZipFile(cZipFile);
                zf.close();
                lOk = true;
            }
            catch (Exception)
            {
                System.Console.WriteLine("Bug confirmed!");
            }

            return lOk;
        }

        public bool ExtractToFile(String cZipFile, String cPath)
        {

            if (!lAllow)
            {
                return false;
            }

            bool lOk = false;
            String destination = cPath;
            // The trailing backslash stops a sibling folder such as "C:\out2" from matching a base
            // of "C:\out".
            String cBasePath = System.IO.Path.GetFullPath(destination + "\\");
            ZipFile zf = new ZipFile(cZipFile);

            foreach (java.util.zip.ZipEntry entry in new EnumerationAdapter(zf.entries))
            {
                if (!entry.isDirectory())
                {
                    String cEntryDir = destination + "\\" + System.IO.Path.GetDirectoryName(entry.getName());
                    String cEntryFile = System.IO.Path.Combine(cEntryDir, System.IO.Path.GetFileName(entry.getName()));
                    // Any entry whose resolved path leaves the target folder aborts the whole
                    // extraction; e.g. "..\x.txt" under "C:\out" resolves to "C:\x.txt", which
                    // lacks the "C:\out\" prefix. Files written before that point remain on disk.
                    if (!System.IO.Path.GetFullPath(cEntryFile).StartsWith(cBasePath, StringComparison.OrdinalIgnoreCase))
                    {
                        zf.close();
                        throw new System.IO.IOException("Zip entry is outside of the target directory: " + entry.getName());
                    }

                    InputStream zin = zf.getInputStream(entry);
                    try
                    {
                        System.IO.Directory.CreateDirectory(cEntryDir);

                        FileOutputStream outFile = new FileOutputStream(cEntryFile);
                        try
                        {
                            int n = 0;
                            sbyte[] buf = new sbyte[1024];
                            // Java read returns -1 at the end of the entry, so the loop stops only
                            // on a negative count.
                            while ((n = zin.read(buf)) >= 0)
                            {
                                outFile.write(buf, 0, n);
                            }
                            // Set once any file entry has been copied; an archive holding only
                            // directories returns false.
                            lOk = true;
                        }
                        finally
                        {
                            outFile.close();
                        }
                    }
                    finally
                    {
                        zin.close();
                    }
                }
            }

            zf.close();
            return lOk;
        }

    } // end class
}
