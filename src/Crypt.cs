using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts data sent to the game server (AES-128, CBC, PKCS7, Base64 text). Only the server
/// decrypts, so there is no decoder here.
/// </summary>
public static class Crypt {
	// 16 bytes each; the server holds the same pair.
	const string KEY = "adview_crypt_key";
	const string IV = "adview_crypt_iv_";

	public static string Encrypt(string text) {
		using(Aes aes = Aes.Create()) {
			aes.Key = Encoding.UTF8.GetBytes(KEY);
			aes.IV = Encoding.UTF8.GetBytes(IV);
			byte[] data = Encoding.UTF8.GetBytes(text);
			using(ICryptoTransform encryptor = aes.CreateEncryptor()) {
				return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
			}
		}
	}
}
