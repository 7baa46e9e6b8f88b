namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// The compression method used for an entry.
	/// </summary>
	public enum CompressionMethod
	{
		/// <summary>
		/// A simple store with no compression
		/// </summary>
		Stored = 0,

		/// <summary>
		/// Compression using Deflate
		/// </summary>
		Deflated = 8,

		/// <summary>
		/// Deflate64 aka Enhanced Deflation
		/// </summary>
		Deflate64 = 9,

		/// <summary>
		/// BZip2 compression - not supported by Zip
		/// </summary>
		BZip2 = 11,

		/// <summary>
		/// WinZip special for AES encryption
		/// </summary>
		WinZipAES = 99,
	}
}
