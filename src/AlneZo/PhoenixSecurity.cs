/*
 * Encrypts and decrypts strings with Rijndael in ECB mode with PKCS7 padding. The UTF-8 bytes of
 * the password are used directly as the key, and the ciphertext is carried as Base64 text.
 */
using UnityEngine;
using System.Security.Cryptography;
using System;
using System.Text;

namespace AlneZo
{
    public class PhoenixSecurity
    {

        public static string Encrypt(string toEncrypt, string password)
        {

            byte[] key = System.Text.Encoding.UTF8.GetBytes(password);


            byte[] data = System.Text.Encoding.UTF8.GetBytes(toEncrypt);

            RijndaelManaged rDel = new RijndaelManaged();


            // The UTF-8 length of the password must be a valid key size of 16, 24 or 32 bytes,
            // otherwise setting Key throws.
            rDel.Key = key;
            rDel.Mode = CipherMode.ECB;

            rDel.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(data, 0, data.Length);

            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }


        public static string Decrypt(string toDecrypt, string password)
        {

            byte[] dataBytes = Convert.FromBase64String(toDecrypt);

            RijndaelManaged rDel = new RijndaelManaged();

            byte[] key = System.Text.Encoding.UTF8.GetBytes(password);

            rDel.Key = key;

            rDel.Padding = PaddingMode.PKCS7;

            rDel.Mode = CipherMode.ECB;

            ICryptoTransform cTransform = rDel.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(dataBytes, 0, dataBytes.Length);

            // Decryption must be given the same password that was used to encrypt. Input that is
            // not valid Base64 makes FromBase64String throw.
            return System.Text.Encoding.UTF8.GetString(resultArray);
        }



    }
}
