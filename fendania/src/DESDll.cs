/*
 * Encrypts or decrypts text with DES by writing it through a CryptoStream into a memory buffer.
 * The caller's key string, taken as ASCII bytes, serves as both key and IV. The class implements
 * IEncryption and carries a fixed Guid.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace fendania
{
    [Guid("A6BCD401-E8C3-4AC6-8E98-D57999290E60")]
    public class DESDll : IEncryption
    {
        public DESDll()
        {

        }
        public string Helloworld(string aName)
        {
            return aName + " 권자리!";
        }
        /// <summary>
        /// Replaced on every ende call, so it only ever holds the key from the most recent call.
        /// </summary>
        private byte[] Key { get; set; } = null;
        /// <summary>
        /// Any type_ other than exactly "en" decrypts. Encryption takes the UTF-8 bytes of input
        /// and returns the ciphertext as Base64. Decryption takes Base64 input and reads the plain
        /// bytes back as UTF-8. Any exception inside the try, such as malformed Base64 or a padding
        /// error from a wrong key, returns an empty string.
        /// </summary>
        public string ende(string type_, string key, string input)
        {
            this.Key = System.Text.Encoding.ASCII.GetBytes(key);
            DesType type;
            if (type_.Equals("en")) type = DesType.Encrypt; else type = DesType.Decrypt;

            DESCryptoServiceProvider desProvider = new DESCryptoServiceProvider { Key = this.Key, IV = this.Key };
            MemoryStream memStream = new MemoryStream();
            try
            {
                var parameters = new
                {
                    transform = type == DesType.Encrypt ? desProvider.CreateEncryptor() :
                        desProvider.CreateDecryptor(),
                    data = type == DesType.Encrypt ? Encoding.UTF8.GetBytes(input.ToCharArray()) :
                        Convert.FromBase64String(input)
                };
                CryptoStream cryptoStream = new CryptoStream(memStream, parameters.transform,
                    CryptoStreamMode.Write);
                cryptoStream.Write(parameters.data, 0, parameters.data.Length);
                // Writes the padded final block; without it the last partial block would be
                // missing from memStream.
                cryptoStream.FlushFinalBlock();
            }
            catch (Exception ex)
            {                               
                return "";
            }
            if (type != DesType.Encrypt)
            {
                return Encoding.UTF8.GetString(memStream.ToArray());
            }
            else
            {
                return Convert.ToBase64String(memStream.ToArray());
            }
        }
        public static string EchoString(string eString)
        {
            return eString;
        }
        public DESDll(string key)
        {

        }
    }
}
