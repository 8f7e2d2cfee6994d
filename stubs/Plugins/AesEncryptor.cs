// Stand-in for the AvoEx AES value store (AesEncryptor) that keeps the game's money, energy and tickets encrypted.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace AvoEx {

	/// <summary>
	/// AES-256-CBC with a fresh random IV per value. The text is the base64 of IV followed by
	/// ciphertext.
	/// </summary>
	public static class AesEncryptor {

		private const string KeyText = "JaldeRex-CarDealer-ValueStore-32";
		private const int IvLength = 16;

		private static byte[] Key() {
			byte[] key = Encoding.ASCII.GetBytes(KeyText);
			if (key.Length != 32) {
				throw new InvalidOperationException("The AES key must be 32 bytes.");
			}
			return key;
		}

		public static string Encrypt(string value) {
			byte[] plain = Encoding.UTF8.GetBytes(value ?? string.Empty);
			using (Aes aes = Aes.Create()) {
				aes.Key = Key();
				aes.GenerateIV();
				byte[] cipher = aes.EncryptCbc(plain, aes.IV, PaddingMode.PKCS7);
				byte[] packed = new byte[IvLength + cipher.Length];
				Buffer.BlockCopy(aes.IV, 0, packed, 0, IvLength);
				Buffer.BlockCopy(cipher, 0, packed, IvLength, cipher.Length);
				return Convert.ToBase64String(packed);
			}
		}

		public static string Encrypt(int value) {
			return Encrypt(value.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>Null or empty text decrypts to "". Text that is not ours throws.</summary>
		public static string DecryptString(string encrypted) {
			if (string.IsNullOrEmpty(encrypted)) {
				return string.Empty;
			}
			byte[] packed = Convert.FromBase64String(encrypted);
			if (packed.Length <= IvLength) {
				throw new CryptographicException("The encrypted value is too short.");
			}
			byte[] iv = new byte[IvLength];
			Buffer.BlockCopy(packed, 0, iv, 0, IvLength);
			using (Aes aes = Aes.Create()) {
				aes.Key = Key();
				byte[] plain = aes.DecryptCbc(new ReadOnlySpan<byte>(packed, IvLength, packed.Length - IvLength), iv, PaddingMode.PKCS7);
				return Encoding.UTF8.GetString(plain);
			}
		}

		/// <summary>Null or empty text decrypts to 0.</summary>
		public static int DecryptInt(string encrypted) {
			string text = DecryptString(encrypted);
			if (text.Length == 0) {
				return 0;
			}
			return int.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
		}
	}
}
