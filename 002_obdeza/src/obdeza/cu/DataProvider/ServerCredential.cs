/*
 * Holds the four database connection values (server, database, user, password) and converts them
 * to and from an encrypted form kept in a file or a byte array. CryptoString joins the values into
 * one semicolon-separated line, which is encrypted with TripleDES through a CryptoStream;
 * decryption reverses this, and the same property splits the line again. The file and byte-array
 * constructors decrypt at once, while the four-value constructor only stores the values until
 * SaveToFile or GetCryptoByteArray encrypts them. Crypto and access-right errors are rethrown as
 * plain Exception with a German message.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace obdeza.cu.DataProvider
{
	public class ServerCredential
	{
		#region Private members

		/// <summary>
		/// Static key used for both directions, paired with the iv below; bytes written with this
		/// pair can be read back only with the same pair.
		/// </summary>
		private static byte[] key = {
			0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08,
			0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F, 0x10,
			0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18
		};

		private static byte[] iv = {0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08};
		private string _server = string.Empty;
		private string _db = string.Empty;
		private string _user = string.Empty;
		private string _password = string.Empty;

		#endregion // Private members

		#region Public Properties

		/// <summary>
		/// the server address
		/// </summary>
		public string Server
		{
			get { return _server; }
		}

		/// <summary>
		/// the database on the server
		/// </summary>
		public string Db
		{
			get { return _db; }
		}

		/// <summary>
		/// the username for db-auth
		/// </summary>
		public string User
		{
			get { return _user; }
		}

		/// <summary>
		/// the password for db-auth
		/// </summary>
		public string Password
		{
			get { return _password; }
		}

		/// <summary>
		/// creates the crypto string
		/// </summary>
		private string CryptoString
		{
			// Produces "server;db;user;password" in that order, which the setter splits back into
			// the same fields.
			get
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(_server);
				sb.Append(";");
				sb.Append(_db);
				sb.Append(";");
				sb.Append(_user);
				sb.Append(";");
				sb.Append(_password);
				return sb.ToString();
			}
			set
			{
				// The split stops at four parts, so a password may contain semicolons: "s;d;u;p;x"
				// gives the password "p;x". A semicolon in server, db or user shifts the later
				// values, and fewer than four parts throws.
				var creds = value.Split(new[] { ';' }, 4);
				if (creds.Length != 4) { throw new Exception("Ungültiger CryptoString!"); }
				_server = creds[0];
				_db = creds[1];
				_user = creds[2];
				_password = creds[3];
			}
		}

		#endregion // Public Properties


		#region Constructor

		/// <summary>
		/// wrap an existing credentials-file
		/// </summary>
		/// <param name="filename">the credentials-file</param>
		public ServerCredential(string filename)
		{
			// Throws if the file is empty, cannot be decrypted, or does not split into four parts.
			CryptoString = DecryptText(filename);
		}

		/// <summary>
		/// wrap an existing byte-stream (i.e. read from a csv cell)
		/// </summary>
		/// <param name="cryptoByteArray">the credentials-array</param>
		public ServerCredential(byte[] cryptoByteArray)
		{
			// Accepts the bytes returned by GetCryptoByteArray and restores the same four values.
			CryptoString = DecryptText(cryptoByteArray);
		}

		/// <summary>
		/// write a new credentials-file
		/// </summary>
		/// <param name="server">the server address</param>
		/// <param name="db">the database on the server</param>
		/// <param name="user">the username for db-auth</param>
		/// <param name="password">the password for db-auth</param>
		public ServerCredential(string server, string db, string user, string password)
		{
			_server = server;
			_db = db;
			_user = user;
			_password = password;
		}

		/// <summary>
		/// write the crypto-string to a file
		/// </summary>
		/// <param name="filename">the filename to write to</param>
		public void SaveToFile(string filename)
		{
			// Creates the file or overwrites an existing one.
			EncryptText(CryptoString, filename);
		}

		/// <summary>
		/// returns the crypto string as array (i.e. to write to a csv cell)
		/// </summary>
		/// <returns>the byte array</returns>
		public byte[] GetCryptoByteArray()
		{
			// Each call encrypts afresh; with the static key and iv, the same four values always
			// give the same bytes.
			byte[] destArr = null;
			EncryptText(CryptoString, out destArr);
			return destArr;
		}

		#endregion // Constructor

		#region Crypto Functions

		/// <summary>
		/// encrypts the crypto string
		/// </summary>
		/// <param name="Data">the crypto string to encrypt</param>
		/// <param name="destArr">the resulting byte array</param>
		public static void EncryptText(string Data, out byte[] destArr)
		{
			MemoryStream ms = new MemoryStream();
			EncryptText(Data, ms);
			// ToArray still works after the crypto stream has closed the MemoryStream, and it must
			// come after EncryptText returns so the final block is included.
			destArr = ms.ToArray();
			ms.Close();
		}
		/// <summary>
		/// encrypts the crypto string to file
		/// </summary>
		/// <param name="Data">the crypto string to encrypt</param>
		/// <param name="FileName">the file to write the crypto string to</param>
		private static void EncryptText(string Data, string FileName)
		{
			try
			{
				// FileMode.Create truncates an existing file. Only UnauthorizedAccessException is
				// translated here; other I/O errors pass through unchanged.
				FileStream fStream = File.Open(FileName, FileMode.Create);
				EncryptText(Data, fStream);
				fStream.Close();
			}
			catch (UnauthorizedAccessException ex)
			{
				throw new Exception("Ein Zugriffsfehler ist aufgetreten: " + ex.Message);
			}
		}

		/// <summary>
		/// encrypts the crypto string
		/// </summary>
		/// <param name="Data">the crypto string to encrypt</param>
		/// <param name="stream">the stream to write the crypto string to</param>
		private static void EncryptText(string Data, Stream stream)
		{
			try
			{
				CryptoStream cStream = new CryptoStream(stream,
														new TripleDESCryptoServiceProvider().
														CreateEncryptor(key, iv),
														CryptoStreamMode.Write);
				// WriteLine appends a line terminator, and DecryptText reads with ReadLine, which
				// drops it again, so the plaintext itself must stay on one line.
				StreamWriter sWriter = new StreamWriter(cStream);
				sWriter.WriteLine(Data);
				// Closing the writer flushes it and closes the crypto stream, which writes the
				// final padded block and closes the target stream as well.
				sWriter.Close();
				cStream.Close();
			}
			catch (CryptographicException ex)
			{
				throw new Exception("Ein Verschlüsselungsfehler ist aufgetreten: " + ex.Message);
			}
			catch (UnauthorizedAccessException ex)
			{
				throw new Exception("Ein Zugriffsfehler ist aufgetreten: " + ex.Message);
			}
		}

		/// <summary>
		/// decrypts the crypto string provided in the byte array
		/// </summary>
		/// <param name="data">the byte array</param>
		/// <returns>the plaintext</returns>
		public static string DecryptText(byte[] data)
		{
			string plainText = string.Empty;
			MemoryStream ms = new MemoryStream(data);
			plainText = DecryptText(ms);
			ms.Close();
			return plainText;
		}

		/// <summary>
		/// decrypts the crypto string provided in a file
		/// </summary>
		/// <param name="FileName">the filename</param>
		/// <returns>the plaintext</returns>
		private static string DecryptText(string FileName)
		{
			string plainText = string.Empty;
			try
			{
				using (FileStream fStream = File.Open(FileName, FileMode.Open))
				{
					// An empty file is reported as not existing, while a missing file makes
					// File.Open throw FileNotFoundException, which is not caught here.
					if (fStream.Length > 0)
					{
						plainText = DecryptText(fStream);
					}
					else
					{
						throw new Exception(FileName + ": Die angegebene Datei existiert nicht!");
					}
					fStream.Close();
				}
			}
			catch (UnauthorizedAccessException ex)
			{
				throw new Exception(FileName + ": Ein Zugriffsfehler ist aufgetreten\t\n" + ex.Message);
			}
			return plainText;
		}

		/// <summary>
		/// decrypts the crypto string provided in a stream
		/// </summary>
		/// <param name="fStream">the stream</param>
		/// <returns>the plaintext</returns>
		private static string DecryptText(Stream fStream)
		{
			try
			{
				CryptoStream cStream = new CryptoStream(fStream,
														new TripleDESCryptoServiceProvider().
														CreateDecryptor(key, iv),
														CryptoStreamMode.Read);
				StreamReader sReader = new StreamReader(cStream);
				// Only the first line is returned, matching the single WriteLine done on
				// encryption.
				string val = sReader.ReadLine();
				sReader.Close();
				cStream.Close();
				return val;
			}
			catch (CryptographicException ex)
			{
				throw new Exception("Ein Verschlüsselungsfehler ist aufgetreten: " + ex.Message);
			}
			catch (UnauthorizedAccessException ex)
			{
				throw new Exception("Ein Zugriffsfehler ist aufgetreten: " + ex.Message);
			}
		}

		#endregion // Crypto Functions
	}
}
