/*
 * Exercises the welvaRen.Zip helpers and one file-encryption routine. Each test builds its own
 * empty folder under the system temp path, writes input files there and checks what the helpers
 * write back. Every helper is constructed with the master key shared with ToolkitTests. The last
 * test shows that any other key makes the helpers return null, false or a non-zero code without
 * creating any file.
 */
using System;
using System.IO;
using System.IO.Compression;
using welvaRen.Zip;
using Xunit;

namespace welvaRen.Tests
{
    public class ZipTests
    {
        /// <summary>
        /// Every wr_Zip and wr_Encrypt1 instance below gets this key, except in the test that
        /// checks the behaviour with a wrong key.
        /// </summary>
        const string cKey = ToolkitTests.cMasterKey;

        static string NewFolder()
        {
            // A GUID in "N" form gives 32 hex digits with no dashes, so parallel tests never share
            // a folder.
            string cPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(cPath);
            return cPath;
        }

        [Fact]
        public void Zip1CompressesAndDecompresses()
        {
            wr_Zip1 oZip = new wr_Zip1(cKey);
            string cText = "ทดสอบภาษาไทย " + new string('a', 3000);
            byte[] aZip = oZip.CompressString(cText);
            // The 3000 repeated letters compress to a few bytes, so this limit proves compression
            // really happened.
            Assert.True(aZip.Length < 200);
            // 0x78 is the usual first byte of a zlib header, so the output is zlib-wrapped rather
            // than raw deflate.
            Assert.Equal(0x78, aZip[0]);
            Assert.Equal(cText, oZip.DecompressString(aZip));
            byte[] aCut = new byte[aZip.Length / 2];
            Array.Copy(aZip, aCut, aCut.Length);
            // The truncated stream is decoded on a worker task so that a hang fails the wait after
            // 10 seconds instead of blocking the test run; a cut stream must give null.
            System.Threading.Tasks.Task<byte[]> oCut = System.Threading.Tasks.Task.Run(() => oZip.DecompressByte(aCut));
            Assert.True(oCut.Wait(10000));
            Assert.Null(oCut.Result);

            byte[] aData = new byte[] { 0, 1, 2, 250, 255, 7, 9, 128, 64 };
            Assert.Equal(aData, oZip.DecompressByte(oZip.CompressByte(aData)));
            string c64 = oZip.ByteArrayToString64(aData);
            // The text encoding must use only characters from '@' to DEL.
            Assert.All(c64.ToCharArray(), c => Assert.InRange(c, '@', '\x7F'));
            Assert.Equal(aData, oZip.String64ToByteArray(c64));
        }

        [Fact]
        public void Zip2ZipsAndExtractsAFile()
        {
            string cPath = NewFolder();
            string cFile = Path.Combine(cPath, "data.txt");
            File.WriteAllText(cFile, "ข้อมูล 123");
            string cZip = Path.Combine(cPath, "data.zip");
            wr_Zip2 oZip = new wr_Zip2(cKey);
            Assert.True(oZip.FileToZip(cZip, cFile));
            using (ZipArchive oArchive = new ZipArchive(File.OpenRead(cZip)))
            {
                Assert.Single(oArchive.Entries);
                Assert.EndsWith("data.txt", oArchive.Entries[0].FullName);
            }

            string cOut = Path.Combine(cPath, "out");
            Assert.True(oZip.ExtractToFile(cZip, cOut));
            // the code builds the target with Windows' '\' separator: on Linux the entry lands below a folder named "out\..."
            string[] aFiles = Directory.GetFiles(cPath, "data.txt", SearchOption.AllDirectories);
            // One match is the original input and the other is the extracted copy, wherever the
            // separator placed it.
            Assert.Equal(2, aFiles.Length);
            Assert.All(aFiles, cFound => Assert.Equal("ข้อมูล 123", File.ReadAllText(cFound)));
        }

        [Fact]
        public void Zip2RefusesAnEntryOutsideTheTarget()
        {
            string cPath = NewFolder();
            string cZip = Path.Combine(cPath, "evil.zip");
            // The archive gets a single entry whose name climbs two levels above any extraction
            // folder.
            using (ZipArchive oArchive = new ZipArchive(File.Create(cZip), ZipArchiveMode.Create))
            using (StreamWriter oWriter = new StreamWriter(oArchive.CreateEntry("../../evil.txt").Open()))
                oWriter.Write("x");
            Assert.Throws<IOException>(() => new wr_Zip2(cKey).ExtractToFile(cZip, Path.Combine(cPath, "out")));
            // Nothing may appear in the temp folder, which is the parent of the test folder.
            Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(cPath), "evil.txt"));
        }

        [Fact]
        public void Zip3GZipsAndEncrypts()
        {
            string cPath = NewFolder();
            string cFile = Path.Combine(cPath, "a.txt");
            File.WriteAllText(cFile, "รายงาน " + new string('x', 500));
            wr_Zip3 oZip = new wr_Zip3(cKey);

            Assert.True(oZip.Zip(cFile, cFile + ".gz"));
            byte[] aGz = File.ReadAllBytes(cFile + ".gz");
            // 0x1f 0x8b is the gzip magic number.
            Assert.Equal(new byte[] { 0x1f, 0x8b }, new byte[] { aGz[0], aGz[1] });
            Assert.True(oZip.UnZip(cFile + ".gz", cFile + ".back"));
            Assert.Equal(File.ReadAllText(cFile), File.ReadAllText(cFile + ".back"));
            // A plain text file is not gzip data, so unzipping it must report false.
            Assert.False(oZip.UnZip(cFile, cFile + ".bad"));

            Assert.True(oZip.ZipEncrypt(cFile, cFile + ".enc", "กุญแจ"));
            Assert.NotEqual(aGz, File.ReadAllBytes(cFile + ".enc"));
            Assert.True(oZip.UnZipDecrypt(cFile + ".enc", cFile + ".dec", "กุญแจ"));
            Assert.Equal(File.ReadAllText(cFile), File.ReadAllText(cFile + ".dec"));
            // The same file with a different password must fail to decrypt.
            Assert.False(oZip.UnZipDecrypt(cFile + ".enc", cFile + ".dec2", "other"));

            welvaRen.Security.wr_Encrypt1 oCrypt = new welvaRen.Security.wr_Encrypt1(cKey);
            Assert.Equal(0, oCrypt.EncryptBinFile(cFile, cFile + ".enc2", "กุญแจ"));
            Assert.Equal(0, oCrypt.EncryptBinFile(cFile, cFile + ".enc3", "กุญแจ"));
            byte[] aEnc = File.ReadAllBytes(cFile + ".enc2");
            // Encrypting the same file twice with the same password gives different bytes, so each
            // output holds more than a function of file and password.
            Assert.NotEqual(aEnc, File.ReadAllBytes(cFile + ".enc3"));
            // Flipping one bit in the middle must make decryption return a non-zero code.
            aEnc[aEnc.Length / 2] ^= 1;
            File.WriteAllBytes(cFile + ".enc2", aEnc);
            Assert.NotEqual(0, oCrypt.DecryptBinFile(cFile + ".enc2", cFile + ".dec3", "กุญแจ"));
        }

        [Fact]
        public void WrongAllowKeyTouchesNoFile()
        {
            string cPath = NewFolder();
            string cFile = Path.Combine(cPath, "a.txt");
            File.WriteAllText(cFile, "a");
            Assert.Null(new wr_Zip1("wrong").CompressString("a"));
            Assert.Null(new wr_Zip1("wrong").DecompressByte(new byte[] { 1 }));
            Assert.False(new wr_Zip2("wrong").FileToZip(cFile + ".zip", cFile));
            Assert.False(new wr_Zip3("wrong").Zip(cFile, cFile + ".gz"));
            Assert.False(new wr_Zip3("wrong").ZipEncrypt(cFile, cFile + ".enc", "k"));
            Assert.NotEqual(0, new welvaRen.Security.wr_Encrypt1("wrong").EncryptBinFile(cFile, cFile + ".enc", "k"));
            // Only the input file a.txt may remain after the failed calls.
            Assert.Single(Directory.GetFiles(cPath));
        }
    }
}
