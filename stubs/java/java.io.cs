// Stand-in replacement for J#'s java.io and java.util (vjslib), which can't be had here:
// only the members that welvaRen's zip classes call, on .NET streams, with Java's sbyte[] buffers.
using System.IO;
using SharpZip = ICSharpCode.SharpZipLib;

namespace java.util
{
    public interface Enumeration
    {
        bool hasMoreElements();
        object nextElement();
    }
}

namespace java.io
{
    /// <summary>Java's sbyte[] buffers to .NET's byte[] and back</summary>
    internal static class Bytes
    {
        public static byte[] Unsigned(sbyte[] aBuf)
        {
            byte[] aBytes = new byte[aBuf.Length];
            System.Buffer.BlockCopy(aBuf, 0, aBytes, 0, aBuf.Length);
            return aBytes;
        }

        public static sbyte[] Signed(byte[] aBuf)
        {
            sbyte[] aBytes = new sbyte[aBuf.Length];
            System.Buffer.BlockCopy(aBuf, 0, aBytes, 0, aBuf.Length);
            return aBytes;
        }
    }

    public class InputStream
    {
        protected internal Stream oStream;

        public int read(sbyte[] aBuf)
        {
            return read(aBuf, 0, aBuf.Length);
        }

        /// <summary>reads up to nLen bytes; -1 at the end, as Java does</summary>
        public int read(sbyte[] aBuf, int nOff, int nLen)
        {
            try
            {
                byte[] aRead = new byte[nLen];
                int nRead = oStream.Read(aRead, 0, nLen);
                System.Buffer.BlockCopy(aRead, 0, aBuf, nOff, nRead);
                return (nRead == 0 && nLen > 0) ? -1 : nRead;
            }
            catch (SharpZip.SharpZipBaseException e)
            {
                throw new java.util.zip.ZipException(e.Message);
            }
        }

        public void close()
        {
            // Disposes the stream of every subclass, so a ByteArrayInputStream here cannot be read
            // after close; in Java, closing one has no effect.
            oStream.Dispose();
        }
    }

    public class OutputStream
    {
        protected internal Stream oStream;

        public void write(sbyte[] aBuf, int nOff, int nLen)
        {
            byte[] aWrite = new byte[nLen];
            System.Buffer.BlockCopy(aBuf, nOff, aWrite, 0, nLen);
            oStream.Write(aWrite, 0, nLen);
        }

        public void write(sbyte[] aBuf)
        {
            write(aBuf, 0, aBuf.Length);
        }

        public virtual void close()
        {
            oStream.Dispose();
        }
    }

    public class FileInputStream : InputStream
    {
        public FileInputStream(string cFile)
        {
            oStream = File.OpenRead(cFile);
        }
    }

    public class FileOutputStream : OutputStream
    {
        public FileOutputStream(string cFile)
        {
            oStream = File.Create(cFile);
        }
    }

    public class ByteArrayInputStream : InputStream
    {
        public ByteArrayInputStream(sbyte[] aBuf)
        {
            // Reads from a copy of aBuf, so later changes to aBuf go unseen; Java's
            // ByteArrayInputStream reads the caller's array itself.
            oStream = new MemoryStream(Bytes.Unsigned(aBuf));
        }
    }

    public class ByteArrayOutputStream : OutputStream
    {
        public ByteArrayOutputStream() : this(32)
        {
        }

        public ByteArrayOutputStream(int nSize)
        {
            oStream = new MemoryStream(nSize);
        }

        public sbyte[] toByteArray()
        {
            return Bytes.Signed(((MemoryStream)oStream).ToArray());
        }
    }
}
