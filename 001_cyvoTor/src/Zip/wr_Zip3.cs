/*
 * Compresses one file into a gzip file and back, and pairs that with file encryption. Zip and
 * UnZip hold the whole content in memory before writing the destination. ZipEncrypt and
 * UnZipDecrypt chain Zip or UnZip with wr_Encrypt1 through a temporary file, which is deleted
 * afterwards. Every method returns false when the key check failed.
 */
using java.io;
using java.util.zip;
namespace welvaRen.Zip
{
    /// <summary>
    /// 
    /// Zip and Unzip file using java.util.zip
    /// </summary>
    public class wr_Zip3
    {
        /// <summary>
        /// Size of each read chunk, not a cap on total size; all data is held in
        /// ByteArrayOutputStreams regardless of length.
        /// </summary>
        private int DEFAULT_BUFFER_SIZE = 1024;
        private bool lAllow = false;


        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="cAllowKey"></param>
        public wr_Zip3(string cAllowKey)
        {
            lAllow = new GalsalorCheck().Check(cAllowKey);
        }

        public bool Zip(string cSFile, string cDFile)
        {
            if (!lAllow)
            {
                return false;
            }

            bool lOk = false;
            try
            {
                ByteArrayOutputStream outBuff = new ByteArrayOutputStream();
                GZIPOutputStream gzipOut = new GZIPOutputStream(outBuff);


                FileInputStream inp = new FileInputStream(cSFile);

                sbyte[] buff = new sbyte[DEFAULT_BUFFER_SIZE];
                int len = 0;

                while ((len = inp.read(buff, 0, buff.Length)) > 0)
                {
                    gzipOut.write(buff, 0, len);
                }

                inp.close();
                // Closing the gzip stream writes its trailer into outBuff, so toByteArray must
                // come after this or the written file would be incomplete.
                gzipOut.close();

                FileOutputStream outp = new FileOutputStream(cDFile);
                outp.write(outBuff.toByteArray());
                outp.close();



                lOk = true;
            }
            catch
            {
            }//try
            return lOk;
        }


        public bool UnZip(string cSFile, string cDFile)
        {
            if (!lAllow)
            {
                return false;
            }

            bool lOk = false;
            // Only ZipException is caught below, so file errors such as a missing source reach the
            // caller, whereas Zip swallows every exception.
            try
            {
                ByteArrayOutputStream outBuff = new ByteArrayOutputStream();
                FileInputStream inp = new FileInputStream(cSFile);

                sbyte[] buff = new sbyte[DEFAULT_BUFFER_SIZE];
                int len = 0;

                while ((len = inp.read(buff, 0, buff.Length)) > 0)
                {
                    outBuff.write(buff, 0, len);
                }

                inp.close();

                // The whole compressed file has been read into memory and is decompressed from
                // that copy.
                ByteArrayInputStream inBuff = new ByteArrayInputStream(outBuff.toByteArray());
                GZIPInputStream gZIPInput = new GZIPInputStream(inBuff);

                ByteArrayOutputStream outCon = new ByteArrayOutputStream();

                int c = 0;
                sbyte[] buff2 = new sbyte[DEFAULT_BUFFER_SIZE];

                // Decompression ends at -1, the Java end-of-stream value.
                while ((c = gZIPInput.read(buff2, 0, buff2.Length)) != -1)
                {
                    outCon.write(buff2, 0, c);
                }

                FileOutputStream outp = new FileOutputStream(cDFile);
                outp.write(outCon.toByteArray());
                outp.close();
                gZIPInput.close();
                lOk = true;
            }
            catch (ZipException)
            {
            }//try
            return lOk;
        }

        public bool ZipEncrypt(string cSFile, string cDFile, string cKey)
        {
            if (!lAllow)
            {
                return false;
            }

            bool lOk = false;

            try
            {
                // GetTempFileName creates an empty file that Zip then overwrites. The file is
                // deleted after either outcome of Zip, and a failed delete is ignored.
                string cZipFile = System.IO.Path.GetTempFileName();
                if (Zip(cSFile, cZipFile))
                {
                    // The encryptor is built with the master key from GalsalorCheck and given cKey
                    // for the file itself; a return of 0 is taken as success.
                    if (new welvaRen.Security.wr_Encrypt1(new GalsalorCheck().getMasterKey()).EncryptBinFile(cZipFile, cDFile, cKey) == 0)
                    {
                        lOk = true;
                    }
                }
                try { System.IO.File.Delete(cZipFile); }
                catch { }
            }
            catch { }
            return lOk;
        }

        public bool UnZipDecrypt(string cSFile, string cDFile, string cKey)
        {
            if (!lAllow)
            {
                return false;
            }

            bool lOk = false;
            try
            {
                string cZipFile = System.IO.Path.GetTempFileName();
                // Mirror of ZipEncrypt: decrypt into the temp file first, then gunzip it into
                // cDFile.
                if (new welvaRen.Security.wr_Encrypt1(new GalsalorCheck().getMasterKey()).DecryptBinFile(cSFile, cZipFile, cKey) == 0)
                {
                    if (UnZip(cZipFile, cDFile))
                    {
                        lOk = true;
                    }
                }
                try { System.IO.File.Delete(cZipFile); }
                catch { }
            }
            catch { }
            return lOk;
        }

    } // end class
}
