/*
 * Turns text into RSA ciphertext and back. RsaEncryt encodes the text as UTF-8, encrypts it with
 * the public key from ReadPublicKey using PKCS#1 v1.5 padding, and returns Base64. RsaDecrypt
 * undoes each step in reverse order with the private key, so a value round-trips only when both
 * keys belong to one pair.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace KnightBack
{
    public class jiami
    {
        private static string ReadPublicKey()
        {
            return "RSA_PUBLIC_KEY_XML_PLACEHOLDER";
        }
        //读取私钥
        private static string ReadPrivateKey()
        {
            return "RSA_PRIVATE_KEY_XML_PLACEHOLDER";
        }

        /// <summary>
        /// rsa加密
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string  RsaEncryt(string text)
        {
            RSACryptoServiceProvider rcsp = new RSACryptoServiceProvider();
            Byte[] cypherbytes = Encoding.UTF8.GetBytes(text);
            rcsp.FromXmlString(ReadPublicKey());
            // Passing false selects PKCS#1 v1.5 padding, which caps the plaintext at key bytes
            // minus 11; for a 1024-bit key that is 117 UTF-8 bytes, and longer input makes Encrypt
            // throw.
            cypherbytes = rcsp.Encrypt(cypherbytes, false);
            return Convert.ToBase64String(cypherbytes);

        }
        //Rsa解密
        public static string  RsaDecrypt(string text)
        {
            //设定到机器上存储
            CspParameters cp = new CspParameters();
            cp.Flags = CspProviderFlags.UseMachineKeyStore;
            // The 1024 given here is discarded once FromXmlString loads the key from the XML.
            RSACryptoServiceProvider prcsp = new RSACryptoServiceProvider(1024, cp);
            Byte[] cypherbytes = Convert.FromBase64String(text);
            prcsp.FromXmlString(ReadPrivateKey()); //想解密，最好需要私钥
            // The padding flag must match the one used in RsaEncryt; a different flag or a key
            // from another pair makes Decrypt throw.
            cypherbytes = prcsp.Decrypt(cypherbytes, false);
            return System.Text.Encoding.UTF8.GetString(cypherbytes); 
        }
    }
}
