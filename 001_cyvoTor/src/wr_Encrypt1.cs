using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace welvaRen.Security
{
    /// <summary>
    /// Encrypt and decrypt binary file (AES, key from cKey)
    /// </summary>
    public class wr_Encrypt1
    {
        private bool lAllow = false;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="cAllowKey"></param>
        public wr_Encrypt1(string cAllowKey)
        {
            lAllow = new GalsalorCheck().Check(cAllowKey);
        }

        /// <summary>
        /// Encrypt cSFile to cDFile, return 0 = success
        /// </summary>
        public int EncryptBinFile(string cSFile, string cDFile, string cKey)
        {
            return CryptBinFile(cSFile, cDFile, cKey, true);
        }

        /// <summary>
        /// Decrypt cSFile to cDFile, return 0 = success
        /// </summary>
        public int DecryptBinFile(string cSFile, string cDFile, string cKey)
        {
            return CryptBinFile(cSFile, cDFile, cKey, false);
        }

        private int CryptBinFile(string cSFile, string cDFile, string cKey, bool lEncrypt)
        {
            int nResult = 1;
            if (!lAllow)
            {
                return nResult;
            }

            try
            {
                byte[] aKey = Encoding.UTF8.GetBytes(cKey);
                Aes oAes = Aes.Create();
                oAes.Key = SHA256.Create().ComputeHash(aKey);
                oAes.IV = MD5.Create().ComputeHash(aKey);
                ICryptoTransform oCrypt = lEncrypt ? oAes.CreateEncryptor() : oAes.CreateDecryptor();
                byte[] aData = File.ReadAllBytes(cSFile);
                File.WriteAllBytes(cDFile, oCrypt.TransformFinalBlock(aData, 0, aData.Length));
                nResult = 0;
            }
            catch
            {
                nResult = -1;
            }
            return nResult;
        }
    }
}
