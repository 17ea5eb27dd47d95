using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Cysafen.Knight.Core.Common
{
    /// <summary>
    /// Valid values for the encryption type
    /// </summary>
    enum SymmetricEncryptType
    {
        DES,
        RC2,
        Rijndael,
        TripleDES
    }

    /// <summary>
    /// Summary description for Cryptograph.
    /// </summary>
    class SymmetricEncrypt
    {

        #region private Variables

        private SymmetricEncryptType encryptionType;
        private SymmetricAlgorithm CSP;
        private string strEncryptedString;
        private string strOriginalString;

        #endregion

        #region public properties

        /// <summary>
        /// Get or set the cryptograph provider class
        /// </summary>
        public SymmetricAlgorithm CryptoProvider
        {
            get { return CSP; }
            set { CSP = value; }
        }

        /// <summary>
        /// Get or set the encrypted string
        /// </summary>
        public string EncryptedString
        {
            get { return strEncryptedString; }
            set { strEncryptedString = value; }
        }

        /// <summary>
        /// Get or set the encryption type
        /// </summary>
        public SymmetricEncryptType EncryptionType
        {
            get { return encryptionType; }
            set
            {
                if (encryptionType != value)
                {
                    encryptionType = value;
                    strOriginalString = String.Empty;
                    strEncryptedString = String.Empty;
                    SetEncryptor();
                }
            }
        }

        /// <summary>
        /// Get or set the IV (Initialization Vector)
        /// </summary>
        public byte[] IV
        {
            get { return CSP.IV; }
            set { CSP.IV = value; }

        }

        /// <summary>
        /// Get or set the IV (Initialization Vector)
        /// </summary>
        public string IVString
        {
            get { return Convert.ToBase64String(CSP.IV); }
            set { CSP.IV = Convert.FromBase64String(value); }
        }

        /// <summary>
        /// Get or set the key
        /// </summary>
        public byte[] key
        {
            get { return CSP.Key; }
            set { CSP.Key = value; }
        }

        /// <summary>
        /// Get or set the key as a string
        /// </summary>
        public string KeyString
        {
            get { return Convert.ToBase64String(CSP.Key); }
            set { CSP.Key = Convert.FromBase64String(value); }
        }

        /// <summary>
        /// Get or set the original (unencrypted string)
        /// </summary>
        public string OriginalString
        {
            get { return strOriginalString; }
            set { strOriginalString = value; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor that defaults to the DES Cryptograph.
        /// Also creates a random key and initialization vector.
        /// </summary>
        public SymmetricEncrypt()
        {
            encryptionType = SymmetricEncryptType.DES;
            SetEncryptor();
        }

        /// <summary>
        /// Creates a default cryptograph based on the SymmetricEncryptType enum passed in.
        /// Also creates a random key and initialization vector.
        /// </summary>
        /// <param name="encryptionType">A valid SymmetricEncryptType</param>
        public SymmetricEncrypt(SymmetricEncryptType encryptionType)
        {
            this.encryptionType = encryptionType;
            SetEncryptor();
        }

        /// <summary>
        /// Creates a default cryptograph based on the SymmetricEncryptType enum passed in.
        /// Also creates a random key and initialization vector.
        /// </summary>
        /// <param name="encryptionType">A valid SymmetricEncryptType value</param>
        /// <param name="originalString">String to be encrypted</param>
        public SymmetricEncrypt(SymmetricEncryptType encryptionType, string originalString)
        {
            this.encryptionType = encryptionType;
            strOriginalString = originalString;
            SetEncryptor();
        }
        #endregion

        #region Functions
        /// <summary>
        /// Decrypts the encrypted string
        /// </summary>
        /// <returns></returns>
        public string Decrypt()
        {
            ICryptoTransform transform = CSP.CreateDecryptor(CSP.Key, CSP.IV);

            byte[] inputBytes = Convert.FromBase64String(strEncryptedString);

            MemoryStream memStream = new MemoryStream();
            CryptoStream cryptStream = new CryptoStream(memStream, transform, CryptoStreamMode.Write);
            cryptStream.Write(inputBytes, 0, inputBytes.Length);
            cryptStream.FlushFinalBlock();
            cryptStream.Close();

            strOriginalString = Encoding.Unicode.GetString(memStream.ToArray());

            return strOriginalString;
        }

        /// <summary>
        /// Decrypts the encrypted string passed in
        /// </summary>
        /// <param name="encryptedString"></param>
        /// <returns></returns>
        public string Decrypt(string encryptedString)
        {
            strEncryptedString = encryptedString;
            return Decrypt();
        }

        /// <summary>
        /// Decrypts the encrypted string and also sets the encryption type
        /// </summary>
        /// <param name="encryptedString">string to decrypt</param>
        /// <param name="encryptionType">encryption type</param>
        /// <returns></returns>
        public string Decrypt(string encryptedString, SymmetricEncryptType encryptionType)
        {
            // Through the property, so a new type also gets its own provider (with a new key and IV).
            EncryptionType = encryptionType;
            strEncryptedString = encryptedString;
            return Decrypt();
        }

        /// <summary>
        /// Encrypts the original string
        /// </summary>
        /// <returns></returns>
        public string Encrypt()
        {

            ICryptoTransform transform = CSP.CreateEncryptor(CSP.Key, CSP.IV);
            byte[] inputBytes = Encoding.Unicode.GetBytes(strOriginalString);

            MemoryStream memStream = new MemoryStream();
            CryptoStream cryptStream = new CryptoStream(memStream, transform, CryptoStreamMode.Write);
            cryptStream.Write(inputBytes, 0, inputBytes.Length);
            cryptStream.FlushFinalBlock();
            cryptStream.Close();

            strEncryptedString = Convert.ToBase64String(memStream.ToArray());

            return strEncryptedString;
        }

        /// <summary>
        /// Encrypts the original string passed in
        /// </summary>
        /// <param name="originalString"></param>
        /// <returns></returns>
        public string Encrypt(string originalString)
        {
            strOriginalString = originalString;
            return Encrypt();
        }

        /// <summary>
        /// Encrypts the original string and sets the encryption type
        /// </summary>
        /// <param name="originalString"></param>
        /// <param name="encryptionType"></param>
        /// <returns></returns>
        public string Encrypt(string originalString, SymmetricEncryptType encryptionType)
        {
            EncryptionType = encryptionType;
            strOriginalString = originalString;
            return Encrypt();
        }

        /// <summary>
        /// Generates a random IV (Initialization Vector)
        /// based on the current enryption type and returns it as a string
        /// </summary>
        /// <returns></returns>
        public string GenerateIV()
        {
            CSP.GenerateIV();
            return Convert.ToBase64String(CSP.IV);
        }

        /// <summary>
        /// Generates a random key based on the current encryption
        /// type and returns it as a string
        /// </summary>
        /// <returns></returns>
        public string GenerateKey()
        {
            CSP.GenerateKey();
            return Convert.ToBase64String(CSP.Key);
        }

        #endregion

        #region internal functions
        /// <summary>
        /// Sets the algorithm and generates a default key and IV
        /// </summary>
        private void SetEncryptor()
        {
            switch (encryptionType)
            {
                case SymmetricEncryptType.DES:
                    CSP = new DESCryptoServiceProvider();
                    break;
                case SymmetricEncryptType.RC2:
                    CSP = new RC2CryptoServiceProvider();
                    break;
                case SymmetricEncryptType.Rijndael:
                    CSP = new RijndaelManaged();
                    break;
                case SymmetricEncryptType.TripleDES:
                    CSP = new TripleDESCryptoServiceProvider();
                    break;
            }
            CSP.GenerateKey();
            CSP.GenerateIV();
        }

        #endregion
    }
}
