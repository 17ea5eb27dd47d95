/*
 * Converts text to Base64 ciphertext and back with RijndaelManaged in CBC mode with PKCS7 padding,
 * using the class's fixed KEY and IV. Encrypt encodes to UTF-8, encrypts, then Base64-encodes;
 * Decrypt undoes these steps in reverse order. Both must keep the same mode, padding, key and IV
 * for text to round-trip.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Cysafen.Knight.InnerService.Helper
{
    /// <summary>
    /// 公共类
    /// </summary>
    public class Common
    {
        //CipherText：密文
        //Plaintext：明文

        /// <summary>
        /// 对称算法的机密密钥。
        /// </summary>
        private const string KEY = "KEY_PLACEHOLDER_";

        /// <summary>
        /// 对称算法的初始化向量
        /// </summary>
        private const string IV = "1234eszxcsq1234r";

        /// <summary>
        /// 把密文转换成明文
        /// </summary>
        /// <param name="cipherText">待匹文</param>
        /// <returns>明文</returns>
        public static string Decrypt(string cipherText)
        {
            // Null or empty input returns null, not an empty string; Encrypt does the same.
            if (!string.IsNullOrEmpty(cipherText))
            {
                byte[] bKey = Encoding.UTF8.GetBytes(KEY);
                byte[] bIV = Encoding.UTF8.GetBytes(IV);
                // Input that is not valid Base64 throws FormatException here. A wrong key or
                // damaged data throws CryptographicException in TransformFinalBlock. Neither is
                // caught.
                byte[] byteEnc = Convert.FromBase64String(cipherText);

                RijndaelManaged rm = new RijndaelManaged();
                rm.Key = bKey;
                rm.IV = bIV;
                rm.Mode = CipherMode.CBC;
                rm.Padding = PaddingMode.PKCS7;

                ICryptoTransform ict = rm.CreateDecryptor();
                byte[] resultArray = ict.TransformFinalBlock(byteEnc, 0, byteEnc.Length);

                //把二进制转换为字符串
                return Encoding.UTF8.GetString(resultArray);
            }

            return null;
        }

        /// <summary>
        /// 把明文转换为密文
        /// </summary>
        /// <param name="text">待加密的明文</param>
        /// <returns>密文</returns>
        public static string Encrypt(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                RijndaelManaged rm = new RijndaelManaged();
                rm.Mode = CipherMode.CBC;
                rm.Padding = PaddingMode.PKCS7;

                byte[] byteText = Encoding.UTF8.GetBytes(text);
                byte[] key = Encoding.UTF8.GetBytes(KEY);
                byte[] iv = Encoding.UTF8.GetBytes(IV);

                rm.IV = iv;
                rm.Key = key;

                ICryptoTransform ict = rm.CreateEncryptor();
                byte[] byteEnc = Encoding.UTF8.GetBytes(text);
                // With the default 16-byte block, output is the UTF-8 length rounded up to the
                // next block, adding a whole block when already aligned. Example: 5 bytes give 16,
                // 16 bytes give 32.
                byte[] resultArray = ict.TransformFinalBlock(byteEnc, 0, byteEnc.Length);

                return Convert.ToBase64String(resultArray);
            }

            return null;
        }
    }
}
