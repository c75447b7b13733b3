using System;
using System.Security.Cryptography;

namespace MelraRex
{
    class SampleEnDecryptStrings
    {
        public string encryptString(string original, string password)
        {
            string encrypted;
            byte[] pswd_byte;
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            /*pswd_byte is the hash, acting as a 128 bit key for the TripleDES encrypt*/
            pswd_byte = md5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(password));
            md5 = null;
            /*the pswd_byte serves as key for encryption*/
            TripleDESCryptoServiceProvider DES = new TripleDESCryptoServiceProvider();
            DES.Key = pswd_byte;
            DES.Mode = CipherMode.ECB;

            /*encrypt the string str1_byte*/
            byte[] str1_byte = System.Text.Encoding.ASCII.GetBytes(original);
            /*put it in base64 encoding*/
            encrypted = Convert.ToBase64String(DES.CreateEncryptor().TransformFinalBlock(str1_byte, 0, str1_byte.Length));
            return encrypted.ToString();
        }

        public string decryptString(string encrypted, string password)
        {
            byte[] pswd_byte, str_byte;
            string original;
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            str_byte = Convert.FromBase64String(encrypted);
            TripleDESCryptoServiceProvider DES = new TripleDESCryptoServiceProvider();

            /*pswd_byte is the hash, acting as a 128 bit key for the TripleDES decrypt*/
            pswd_byte = md5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(password));
            DES.Key = pswd_byte;
            DES.Mode = CipherMode.ECB;

            original = System.Text.Encoding.ASCII.GetString(DES.CreateDecryptor().TransformFinalBlock(str_byte, 0, str_byte.Length));
            DES = null;
            return original;
        }
    }
}
