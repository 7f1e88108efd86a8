// Stand-in replacement for J#'s java.util.zip (vjslib), which can't be had here:
// only the members that welvaRen's zip classes call, handing the work on to SharpZipLib.
// Deflater and Inflater write and read the zlib format, as java.util.zip does by default.
using System.Collections;
using java.io;
using SharpZip = ICSharpCode.SharpZipLib;

namespace java.util.zip
{
    public class ZipException : System.IO.IOException
    {
        public ZipException(string cMessage) : base(cMessage)
        {
        }
    }

    public class Deflater
    {
        public const int BEST_COMPRESSION = 9;
        private SharpZip.Zip.Compression.Deflater oDeflater;

        public Deflater(int nLevel)
        {
            oDeflater = new SharpZip.Zip.Compression.Deflater(nLevel);
        }

        public void setInput(sbyte[] aInput)
        {
            oDeflater.SetInput(Bytes.Unsigned(aInput));
        }

        public void finish()
        {
            oDeflater.Finish();
        }

        public bool finished()
        {
            return oDeflater.IsFinished;
        }

        public int deflate(sbyte[] aBuf)
        {
            byte[] aOut = new byte[aBuf.Length];
            int nCount = oDeflater.Deflate(aOut);
            System.Buffer.BlockCopy(aOut, 0, aBuf, 0, nCount);
            return nCount;
        }
    }

    public class Inflater
    {
        private SharpZip.Zip.Compression.Inflater oInflater = new SharpZip.Zip.Compression.Inflater();

        public void setInput(sbyte[] aInput)
        {
            oInflater.SetInput(Bytes.Unsigned(aInput));
        }

        public bool finished()
        {
            return oInflater.IsFinished;
        }

        public bool needsInput()
        {
            return oInflater.IsNeedingInput;
        }

        public int inflate(sbyte[] aBuf)
        {
            byte[] aOut = new byte[aBuf.Length];
            int nCount = oInflater.Inflate(aOut);
            System.Buffer.BlockCopy(aOut, 0, aBuf, 0, nCount);
            return nCount;
        }
    }

    public class ZipEntry
    {
        public const int DEFLATED = 8;
        internal SharpZip.Zip.ZipEntry oEntry;

        public ZipEntry(string cName)
        {
            oEntry = new SharpZip.Zip.ZipEntry(cName);
        }

        internal ZipEntry(SharpZip.Zip.ZipEntry oZipEntry)
        {
            oEntry = oZipEntry;
        }

        public void setMethod(int nMethod)
        {
            // Any int is cast and passed to SharpZipLib without the check by which Java's
            // setMethod throws IllegalArgumentException for values other than STORED and DEFLATED.
            oEntry.CompressionMethod = (SharpZip.Zip.CompressionMethod)nMethod;
        }

        public bool isDirectory()
        {
            return oEntry.IsDirectory;
        }

        public string getName()
        {
            return oEntry.Name;
        }
    }

    public class ZipOutputStream : OutputStream
    {
        public ZipOutputStream(OutputStream oOut)
        {
            oStream = new SharpZip.Zip.ZipOutputStream(oOut.oStream);
        }

        public void putNextEntry(ZipEntry oEntry)
        {
            ((SharpZip.Zip.ZipOutputStream)oStream).PutNextEntry(oEntry.oEntry);
        }

        public void closeEntry()
        {
            ((SharpZip.Zip.ZipOutputStream)oStream).CloseEntry();
        }
    }

    public class ZipFile
    {
        private SharpZip.Zip.ZipFile oZipFile;

        public ZipFile(string cFile)
        {
            try
            {
                oZipFile = new SharpZip.Zip.ZipFile(cFile);
            }
            catch (SharpZip.SharpZipBaseException e)
            {
                throw new ZipException(e.Message);
            }
        }

        public java.util.Enumeration entries()
        {
            return new EntryEnumeration(oZipFile.GetEnumerator());
        }

        public InputStream getInputStream(ZipEntry oEntry)
        {
            InputStream oIn = new InputStream();
            oIn.oStream = oZipFile.GetInputStream(oEntry.oEntry);
            return oIn;
        }

        public void close()
        {
            oZipFile.Close();
        }

        private class EntryEnumeration : java.util.Enumeration
        {
            private IEnumerator oEntries;
            private bool lMore;

            public EntryEnumeration(IEnumerator oEnum)
            {
                oEntries = oEnum;
                lMore = oEntries.MoveNext();
            }

            public bool hasMoreElements()
            {
                return lMore;
            }

            public object nextElement()
            {
                // Current is read without checking lMore first, whereas Java's ZipFile enumeration
                // throws NoSuchElementException once the entries are used up.
                object oItem = new ZipEntry((SharpZip.Zip.ZipEntry)oEntries.Current);
                lMore = oEntries.MoveNext();
                return oItem;
            }
        }
    }

    public class GZIPOutputStream : OutputStream
    {
        public GZIPOutputStream(OutputStream oOut)
        {
            oStream = new SharpZip.GZip.GZipOutputStream(oOut.oStream);
        }
    }

    public class GZIPInputStream : InputStream
    {
        public GZIPInputStream(InputStream oIn)
        {
            oStream = new SharpZip.GZip.GZipInputStream(oIn.oStream);
        }
    }
}
