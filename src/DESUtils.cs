/*
 * Encrypts and decrypts with DES, for raw byte arrays and for strings. Every method builds a fresh
 * provider, takes the key from the ASCII bytes of sKey and uses the shared fixed IV. It pushes the
 * whole input through a CryptoStream in write mode into a MemoryStream and returns what collected
 * there. The provider defaults apply, which are CBC mode with PKCS7 padding. The string overloads
 * add a text layer: Encrypt encodes with Encoding.Default and returns Base64, and Decrypt undoes
 * both steps, so a string comes back only through the matching overload and key.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System;
using System.Security.Cryptography;

/// <summary>
/// DES加密/解密类。
/// </summary>
public class DESUtils
{
    /// <summary>
    /// Every method shares this IV, so output from one Encrypt overload decrypts with the matching
    /// Decrypt; changing it makes stored ciphertext unreadable.
    /// </summary>
    private static byte[] iv = new byte[8] { 1, 2, 3, 4, 5, 6, 7, 8 };

    /// <summary>
    /// DES加密
    /// </summary>
    /// <param name="data"></param>
    /// <param name="sKey"></param>
    /// <returns></returns>
    public static byte[] Encrypt(byte[] data, string sKey)
    {
        using (DESCryptoServiceProvider DES = new DESCryptoServiceProvider())
        {
            // The key is the ASCII bytes of sKey, so sKey must yield exactly 8 bytes; the DES
            // provider throws on any other key length.
            DES.Key = Encoding.ASCII.GetBytes(sKey);
            DES.IV = iv;
            MemoryStream ms = new MemoryStream();
            using (CryptoStream cs = new CryptoStream(ms, DES.CreateEncryptor(), CryptoStreamMode.Write))
            {
                cs.Write(data, 0, data.Length);
                // The final flush writes the padded last block, so output is always a multiple of
                // 8 bytes and longer than the input: 0 bytes in gives 8 out, 16 in gives 24.
                cs.FlushFinalBlock();
                cs.Close();
            }
            byte[] re = ms.ToArray();
            ms.Close();
            return re;
        }
    }


    public static byte[] Decrypt(byte[] data, string sKey)
    {
        using (DESCryptoServiceProvider DES = new DESCryptoServiceProvider())
        {
            DES.Key = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
            DES.IV = iv;
            MemoryStream ms = new MemoryStream();
            using (CryptoStream cs = new CryptoStream(ms, DES.CreateDecryptor(), CryptoStreamMode.Write))
            {
                cs.Write(data, 0, data.Length);
                // When decrypting, the final flush checks and removes the padding, so a wrong key
                // or cut-off data tends to throw here.
                cs.FlushFinalBlock();
                cs.Close();
            }
            byte[] re = ms.ToArray();
            ms.Close();
            return re;
        }
    }

    /// <summary>
    /// DES加密。
    /// </summary>
    /// <param name="pToEncrypt">要加密的字符串。</param>
    /// <param name="sKey">密钥，且必须为8位。</param>
    /// <returns>以Base64格式返回的加密字符串。</returns>
    public static string Encrypt(string pToEncrypt, string sKey)
    {
        using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
        {
            // Encoding.Default depends on the runtime and platform, so text comes back intact only
            // when Decrypt runs with the same default encoding.
            byte[] inputByteArray = Encoding.Default.GetBytes(pToEncrypt);

            des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
            des.IV = iv;
            MemoryStream ms = new MemoryStream();
            using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
            {
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();
                cs.Close();
            }
            string str = Convert.ToBase64String(ms.ToArray());
            ms.Close();
            return str;
        }
    }

    /// <summary>
    /// DES解密。
    /// </summary>
    /// <param name="pToDecrypt">要解密的以Base64</param>
    /// <param name="sKey">密钥，且必须为8位。</param>
    /// <returns>已解密的字符串。</returns>
    public static string Decrypt(string pToDecrypt, string sKey)
    {
        // Base64 decoding happens before any DES object exists, so malformed text throws
        // FormatException here.
        byte[] inputByteArray = Convert.FromBase64String(pToDecrypt);
        using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
        {
            des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
            des.IV = iv;
            MemoryStream ms = new MemoryStream();
            using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write))
            {
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();
                cs.Close();
            }
            string str = Encoding.Default.GetString(ms.ToArray());
            ms.Close();
            return str;
        }
    }

}
