/*
 * Computes the 16-byte MD5 digest of a string or a byte array.
 */
using System.Security.Cryptography;
using System.Text;

public class CatMD5{
	public CatMD5(){
	}


	public static  byte[] getMD5(string value){
		MD5CryptoServiceProvider MD5CSP = new MD5CryptoServiceProvider();
		// Encoding.Default depends on the runtime and system, so one string can give different
		// bytes and digests.
		return MD5CSP.ComputeHash(Encoding.Default.GetBytes(value));
	}
	
	public static byte[] getMD5(byte[] value){
		MD5CryptoServiceProvider MD5CSP = new MD5CryptoServiceProvider();
		return MD5CSP.ComputeHash(value);
	}
}
