/*
 * Makes a random 16-byte salt from a cryptographic generator, and converts text to and from the
 * Base64 form of its UTF-8 bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Teldazo.Util
{
	public static class Crypto
	{
		public static string GenerateSalt()
		{
			// Sixteen bytes encode to 24 Base64 characters ending in "==".
			var salt = new byte[16];
			using (var rng = new RNGCryptoServiceProvider())
				rng.GetBytes(salt);
			return Convert.ToBase64String(salt);
		}

		public static string Base64Encode(string text)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
		}

		public static string Base64Decode(string text)
		{
			return Encoding.UTF8.GetString(Convert.FromBase64String(text));
		}
	}
}
