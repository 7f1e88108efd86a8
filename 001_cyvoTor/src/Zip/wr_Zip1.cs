/*
 * Compresses and decompresses strings and byte arrays with the java.util.zip Deflater and
 * Inflater, and converts between bytes and a 6-bit text form. Text passes through the Windows-874
 * code page, one byte per character. Java's signed sbyte arrays are produced by bit-copying .NET
 * bytes, so byte 0xFF becomes sbyte -1 and back again. Only CompressByte and DecompressByte check
 * the key flag; the string wrappers inherit it through them, while the conversion helpers run
 * regardless.
 */
using System;
using System.Text;
using java.io;
using java.util.zip;

namespace welvaRen.Zip
{
    /// <summary>
    /// 
    /// String Compress and Decompress using java.util.zip
    /// </summary>
    public class wr_Zip1
    {
        private bool lAllow = false;



        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="cAllowKey"></param>
        public wr_Zip1(string cAllowKey)
        {
            lAllow = new GalsalorCheck().Check(cAllowKey);
        }


        public byte[] CompressString(string sData)
        {
            byte[] nData = ConvertStringToByteArray(sData);
            return CompressByte(nData);
        }


        public byte[] CompressByte(byte[] bData)
        {
            if (!lAllow)
            {
                return null;
            }


            sbyte[] sData = ConvertBytetoSByte(bData);

            // BEST_COMPRESSION trades speed for size; the output is a zlib stream that the
            // Inflater in DecompressByte reads with its default settings.
            Deflater compressor = new Deflater(Deflater.BEST_COMPRESSION);
            compressor.setInput(sData);
            // finish() must come before the loop, otherwise finished() would never become true
            // once the input is consumed.
            compressor.finish();

            // The input length is only the initial capacity; the stream grows as needed.
            ByteArrayOutputStream bos = new ByteArrayOutputStream(sData.Length);


            try
            {
                sbyte[] buf = new sbyte[1024];
                while (!compressor.finished())
                {
                    // Each deflate call fills at most 1024 bytes and returns how many it wrote,
                    // which may be zero between output blocks.
                    int count = compressor.deflate(buf);
                    bos.write(buf, 0, count);
                }
            }
            finally
            {
                bos.close();
            }
            return ConvertSBytetoByte(bos.toByteArray());
        }

        public string DecompressString(byte[] bData)
        {
            byte[] nData = DecompressByte(bData);
            return ConvertByteArrayToString(nData);
        }

        public byte[] DecompressByte(byte[] bData)
        {
            if (!lAllow)
            {
                return null;
            }


            sbyte[] input = ConvertBytetoSByte(bData);

            Inflater decompressor = new Inflater();
            decompressor.setInput(input);

            ByteArrayOutputStream bos = new ByteArrayOutputStream(input.Length);

            try
            {
                sbyte[] buf = new sbyte[1024];
                while (!decompressor.finished())
                {
                    int count = decompressor.inflate(buf);
                    // Zero output while the inflater still wants input means the stream ended
                    // before its final block; the finally still closes bos before the null is
                    // returned.
                    if (count == 0 && decompressor.needsInput())
                    {
                        return null; // the data is cut short
                    }
                    bos.write(buf, 0, count);
                }
            }
            finally
            {
                bos.close();
            }
            return ConvertSBytetoByte(bos.toByteArray());
        }

        public byte[] ConvertStringToByteArray(string cStr)
        {
            return Encoding.GetEncoding("Windows-874").GetBytes(cStr);
        }

        public string ConvertByteArrayToString(byte[] bByte)
        {
            return Encoding.GetEncoding("Windows-874").GetString(bByte);
        }

        public string ByteArrayToString64(byte[] buffer)
        {
            int i, j;  //Loop counters
            int nTotalChar = buffer.Length;
            // Each group of 3 bytes becomes 4 characters; e.g. 6 bytes give 48/6 = 8 characters,
            // with no rounding step since 6 % 3 is 0.
            int nResultChar = (nTotalChar * 8) / 6;
            if ((nTotalChar % 3) > 0) nResultChar++; //Round number 

            byte b1, b2, b3, b4, b5, b6, b7;
            byte[] aResult = new byte[nResultChar];

            i = 0;
            j = 0;


            while ((i < nTotalChar) && (j < nResultChar))
            {
                b1 = buffer[i];
                b2 = 0;
                b3 = 0;
                if ((i + 1) < nTotalChar) b2 = buffer[i + 1];
                if ((i + 2) < nTotalChar) b3 = buffer[i + 2];

                // Each output character holds 6 bits with 0x40 set, so it lies in 0x40..0x7F,
                // which is ASCII in this code page. b4 gathers the top two bits of b1, b2 and b3,
                // b5 the next two bits of each, and b6 and b7 the rest. E.g. bytes 0xFF,0x00,0x00
                // give 0x70 four times, i.e. "pppp".
                b4 = (byte)((((b1 & 0xC0) >> 2) & 0x30) | (((b2 & 0xC0) >> 4) & 0x0C) | (((b3 & 0xC0) >> 6) & 0x03) | 0x40);
                b5 = (byte)((b1 & 0x30) | (((b2 & 0x30) >> 2) & 0x0C) | (((b3 & 0x30) >> 4) & 0x03) | 0x40);
                b6 = (byte)((((b1 & 0x0C) << 2) & 0x30) | (b2 & 0x0C) | (((b3 & 0x0C) >> 2) & 0x03) | 0x40);
                b7 = (byte)((((b1 & 0x03) << 4) & 0x30) | (((b2 & 0x03) << 2) & 0x0C) | (b3 & 0x03) | 0x40);
                aResult[j] = b4;
                if ((j + 1) < nResultChar) aResult[j + 1] = b5;
                if ((j + 2) < nResultChar) aResult[j + 2] = b6;
                if ((j + 3) < nResultChar) aResult[j + 3] = b7;

                i = i + 3;
                j = j + 4;

            }
            return ConvertByteArrayToString(aResult);
        }

        public byte[] String64ToByteArray(string cData)
        {
            int i, j;  //Loop counters
            int nTotalChar;
            int nResultChar;
            byte b1, b2, b3, b4, b5, b6, b7;

            byte[] aStr = ConvertStringToByteArray(cData);

            nTotalChar = aStr.Length;

            // Inverse of ByteArrayToString64: 4 characters yield 3 bytes, e.g. 8 characters give
            // 48/8 = 6 bytes.
            nResultChar = (nTotalChar * 6) / 8;
            byte[] aResult = new byte[nResultChar];

            i = 0;
            j = 0;

            while ((i < nTotalChar) && (j < nResultChar))
            {
                b1 = aStr[i];
                b2 = 0;
                b3 = 0;
                b4 = 0;
                if ((i + 1) < nTotalChar) b2 = aStr[i + 1];
                if ((i + 2) < nTotalChar) b3 = aStr[i + 2];
                if ((i + 3) < nTotalChar) b4 = aStr[i + 3];

                // The low 6 bits of each character are masked before shifting, which drops the
                // 0x40 marker. For "pppp" every character is 0x70, giving 0xFF, then 0x00 and 0x00
                // from the next two lines.
                b5 = (byte)((((b1 & 0x3F) << 2) & 0xC0) | ((b2 & 0x3F) & 0x30) | (((b3 & 0x3F) >> 2) & 0x0C) | (((b4 & 0x3F) >> 4) & 0x03));
                b6 = (byte)((((b1 & 0x3F) << 4) & 0xC0) | (((b2 & 0x3F) << 2) & 0x30) | ((b3 & 0x3F) & 0x0C) | (((b4 & 0x3F) >> 2) & 0x03));
                b7 = (byte)((((b1 & 0x3F) << 6) & 0xC0) | (((b2 & 0x3F) << 4) & 0x30) | (((b3 & 0x3F) << 2) & 0x0C) | ((b4 & 0x3F) & 0x03));
                aResult[j] = b5;
                if ((j + 1) < nResultChar) aResult[j + 1] = b6;
                if ((j + 2) < nResultChar) aResult[j + 2] = b7;
                i = i + 4;
                j = j + 3;

            }

            return aResult;
        }


        public byte[] ConvertSBytetoByte(sbyte[] aSByte)
        {
            int nLength = aSByte.Length;
            byte[] aByte = new byte[nLength];
            // BlockCopy copies raw bits, so values above 127 wrap to negative sbytes instead of
            // being range-checked.
            Buffer.BlockCopy(aSByte, 0, aByte, 0, nLength);
            return aByte;
        }

        public sbyte[] ConvertBytetoSByte(byte[] aByte)
        {
            int nLength = aByte.Length;
            sbyte[] aSByte = new sbyte[nLength];
            Buffer.BlockCopy(aByte, 0, aSByte, 0, nLength);
            return aSByte;
        }




    }
}
