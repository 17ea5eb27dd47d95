/*
 * Encrypts strings with RSA under an embedded public key and decrypts them with a private key
 * loaded from XML, both using PKCS#1 v1.5 padding. Text travels as UTF-8 bytes and ciphertext as
 * Base64.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace KnightBack
{
    public class jiami
    {

        private static string ReadPublicKey()
        {
            return "<RSAKeyValue><Modulus>u+bmnTgtCB5D5QR9VVOfH43ymBttYIoYkw6gdQr/uIuc3CPdMqmAms5ye1RTevilNsUaqMO6heTCglC9VFhssvAD8vbAkS+lDWvDI9TtL+MH7SwBpVAqOxE1JedVQZA8SQrDdFmHQ9pZ4PkLYIf5/mGNtazpat+bTOg0PkK0nNs=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        }

        private static string ReadPrivateKey()
        {
            return "RSA_PRIVATE_KEY_XML_PLACEHOLDER";
        }



        /// <summary>
        /// RSA加密
        /// </summary>
        /// <param name="text">内容</param>
        /// <returns>密文,BASE64编码</returns>
        public static string RsaEncryt(string text)
        {
            RSACryptoServiceProvider cryptor = new RSACryptoServiceProvider();
            Byte[] aa = Encoding.UTF8.GetBytes(text);
            cryptor.FromXmlString(ReadPublicKey());
            // With PKCS#1 v1.5, input longer than the modulus size minus 11 bytes throws
            // CryptographicException.
            aa = cryptor.Encrypt(aa, false);
            return Convert.ToBase64String(aa);
        }


        /// <summary>
        /// RSA解密
        /// </summary>
        /// <param name="text">被加密的内容,BASE64编码</param>
        /// <returns></returns>
        public static string RsaDecrypt(string text)
        {
            CspParameters cspParam = new CspParameters();
            cspParam.Flags = CspProviderFlags.UseMachineKeyStore;
            // The size and machine key store only set up the provider; FromXmlString below
            // replaces its key.
            RSACryptoServiceProvider cryptProvider = new RSACryptoServiceProvider(1024, cspParam);
            // Input that is not valid Base64 throws FormatException before any decryption.
            Byte[] aa = Convert.FromBase64String(text);
            cryptProvider.FromXmlString(ReadPrivateKey());
            aa = cryptProvider.Decrypt(aa, false);
            return Encoding.UTF8.GetString(aa);
        }
    }
}
