/*
 * Encrypts text with DES, deriving both the key and the IV from the MD5 hash of a passphrase, and
 * returns the ciphertext as a hexadecimal string.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace ZendeLin.Common
{
    /// <summary>
    /// DES加密
    /// </summary>
    public static class DESEncrypt
    {
        /// <summary>
        /// 加密数据，密钥取自key的MD5值
        /// </summary>
        /// <param name="text">明文</param>
        /// <param name="key">密钥</param>
        /// <returns>十六进制密文</returns>
        public static string Encrypt(string text, string key)
        {
            byte[] hash;
            using (MD5 md5 = MD5.Create())
            {
                // A null key is hashed as an empty string. The 16-byte MD5 hash gives exactly the
                // 8 bytes DES needs for the key and 8 for the IV.
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(key ?? ""));
            }
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                des.Key = hash.Take(8).ToArray();
                des.IV = hash.Skip(8).ToArray();
                byte[] input = Encoding.UTF8.GetBytes(text ?? "");
                // Default settings of the provider apply (CBC mode, PKCS7 padding), so the output
                // is a multiple of 8 bytes; 5 bytes of text become 8 bytes.
                byte[] output = des.CreateEncryptor().TransformFinalBlock(input, 0, input.Length);
                // Each byte becomes two uppercase hex digits with the dashes removed, so 8 bytes
                // give 16 characters.
                return BitConverter.ToString(output).Replace("-", "");
            }
        }
    }
}
