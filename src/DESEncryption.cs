using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// DES encryption for SecurePlayerPrefs: key and IV come from the MD5 hash of the password, the cipher text is Base64.
/// </summary>
public class DESEncryption {
	public string Encrypt(string text, string password) {
		byte[] data = Encoding.UTF8.GetBytes(text);
		using (DES des = DES.Create()) {
			return Convert.ToBase64String(Transform(des.CreateEncryptor(Key(password, 0), Key(password, 8)), data));
		}
	}



	/// <summary>
	/// False, with text null, on a wrong password or data that is not a cipher text.
	/// </summary>
	public bool TryDecrypt(string cipher, string password, out string text) {
		text = null;
		try {
			byte[] data = Convert.FromBase64String(cipher);
			using (DES des = DES.Create()) {
				text = Encoding.UTF8.GetString(Transform(des.CreateDecryptor(Key(password, 0), Key(password, 8)), data));
			}
			return true;
		} catch (FormatException) {
			return false;
		} catch (CryptographicException) {
			return false;
		}
	}



	private static byte[] Transform(ICryptoTransform transform, byte[] data) {
		using (transform) {
			return transform.TransformFinalBlock(data, 0, data.Length);
		}
	}



	private static byte[] Key(string password, int offset) {
		byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(password));
		byte[] key = new byte[8];
		Array.Copy(hash, offset, key, 0, 8);
		return key;
	}
}
