/*
 * Encrypts or decrypts a whole file in memory with AES and an HMAC-SHA256 tag, both keyed from the
 * cKey text by PBKDF2. The key check in the constructor sets a flag once. Both public methods run
 * one shared routine that reads the source, derives the keys and writes the destination. It
 * returns 0 on success, 1 while the flag is off and -1 on any exception.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace welvaRen.Security
{
    /// <summary>
    /// Encrypt and decrypt binary file (AES with HMAC, keys from cKey)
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
                // the file: salt (16), IV (16), the AES data, then HMAC-SHA256 (32) of all before it;
                // the AES and HMAC keys come from cKey by PBKDF2 with the salt
                byte[] aData = File.ReadAllBytes(cSFile);
                byte[] aHead = new byte[32];
                if (lEncrypt)
                {
                    using (RandomNumberGenerator oRandom = RandomNumberGenerator.Create()) { oRandom.GetBytes(aHead); }
                }
                else
                {
                    Buffer.BlockCopy(aData, 0, aHead, 0, 32);
                }
                // One PBKDF2 stream of 100000 iterations gives the AES key first and the HMAC key
                // next; both directions must draw them in this order, or the tag check fails.
                using (Rfc2898DeriveBytes oDerive = new Rfc2898DeriveBytes(cKey, aHead.Take(16).ToArray(), 100000, HashAlgorithmName.SHA256))
                using (Aes oAes = Aes.Create())
                using (HMACSHA256 oMac = new HMACSHA256())
                {
                    oAes.Key = oDerive.GetBytes(32);
                    oAes.IV = aHead.Skip(16).ToArray();
                    oMac.Key = oDerive.GetBytes(32);
                    if (lEncrypt)
                    {
                        using (ICryptoTransform oCrypt = oAes.CreateEncryptor())
                        {
                            // Aes.Create defaults to CBC with PKCS7 padding: a 100-byte file gives
                            // 112 cipher bytes, and with head and tag a 176-byte output.
                            aData = aHead.Concat(oCrypt.TransformFinalBlock(aData, 0, aData.Length)).ToArray();
                        }
                        File.WriteAllBytes(cDFile, aData.Concat(oMac.ComputeHash(aData)).ToArray());
                    }
                    else
                    {
                        int nLen = aData.Length - 32;
                        // The tag is checked before decrypting, so a wrong key or altered byte
                        // ends in -1 with no destination written; a file under 32 bytes already
                        // fails at the head copy.
                        if (!oMac.ComputeHash(aData, 0, nLen).SequenceEqual(aData.Skip(nLen)))
                        {
                            throw new CryptographicException("Wrong key or damaged file");
                        }
                        using (ICryptoTransform oCrypt = oAes.CreateDecryptor())
                        {
                            // For that 176-byte file nLen is 144, so bytes 32 to 143 are
                            // decrypted.
                            File.WriteAllBytes(cDFile, oCrypt.TransformFinalBlock(aData, 32, nLen - 32));
                        }
                    }
                }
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
