/*
 * Encrypts or decrypts a string with DES: ende builds the cipher on each call from an ASCII key,
 * which serves as both key and IV. Encryption turns UTF-8 text into Base64 ciphertext, and
 * decryption reverses that. The other members return a formatted or echoed string.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Runtime.InteropServices;

namespace CADGS_Setup
{
    [Guid("A6BCD401-E8C3-4AC6-8E98-D57999290E60")]
    public class DESDll : IEncryption
    {
        public DESDll()
        {
        }

        public string Helloworld(string aName)
        {
            return String.Format("{0} 권자리!", aName);
        }

        private byte[] Key { get; set; }
        public string ende(string type_, string key, string input)
        {
            Key = Encoding.ASCII.GetBytes(key);
            // Any value other than exactly "en" selects decryption.
            DesType type = (type_.Equals("en") ? DesType.Encrypt : DesType.Decrypt);

            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            // DES needs an 8-byte key, so the key string must encode to 8 ASCII bytes; these
            // assignments are outside the try, so a bad length throws to the caller.
            des.Key = Key;
            des.IV = Key;

            MemoryStream ms = new MemoryStream();

            try
            {
                var data = new
                {
                    transform = (type.Equals(DesType.Encrypt) ? des.CreateEncryptor() : des.CreateDecryptor()),
                    data = (type.Equals(DesType.Encrypt) ? Encoding.UTF8.GetBytes(input.ToCharArray()) : Convert.FromBase64String(input))
                };

                var cryptoStream = new CryptoStream(ms, data.transform, CryptoStreamMode.Write);
                cryptoStream.Write(data.data, 0, data.data.Length);
                // Writes the padded last block, without which ms would lack the final cipher or
                // plain bytes.
                cryptoStream.FlushFinalBlock();
            }
            catch (Exception)
            {
                // A bad Base64 input or padding failure yields an empty string.
                return "";
            }
            
            return (type.Equals(DesType.Encrypt) ? Convert.ToBase64String(ms.ToArray()) : Encoding.UTF8.GetString(ms.ToArray()));
            
        }

        public static string EchoString(string eString)
        {
            return eString;
        }

        /// <summary>
        /// The key argument is ignored; Key is only set inside ende.
        /// </summary>
        public DESDll(string key)
        {

        }
    }
}
