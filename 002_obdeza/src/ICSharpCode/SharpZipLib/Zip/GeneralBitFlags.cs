using System;

namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// General Bit Flags
	/// 0: encrypted file
	/// 1: compression flag 1
	/// 2: compression flag 2
	/// 3: sizes in data descriptor
	/// 4: enhanced deflation
	/// 5: PKZIP 2.0 patch data
	/// 6: strong encryption
	/// 7: unused
	/// 8: unused
	/// 9: unused
	/// 10: unused
	/// 11: language encoding (utf-8)
	/// 12: reserved
	/// 13: encrypted central directory
	/// 14: reserved
	/// 15: reserved
	/// </summary>
	[Flags]
	enum GeneralBitFlags
	{
		/// <summary>
		/// Bit 0 if set indicates the file is encrypted
		/// </summary>
		Encrypted = 1,

		/// <summary>
		/// Bits 1 and 2 - Two bits defining the compression method (only for Method 6 Imploding and 8, 9 Deflating)
		/// </summary>
		Method = 6,

		/// <summary>
		/// Bit 3 if set indicates a trailing data descriptor is appended to the entry data
		/// </summary>
		Descriptor = 8,

		/// <summary>
		/// Bit 4 is reserved for use with method 8 for enhanced deflation
		/// </summary>
		Reserved = 16,

		/// <summary>
		/// Bit 5 if set indicates a PKZIP 2.0 (or greater) compressed patch file
		/// </summary>
		Patched = 32,

		/// <summary>
		/// Bit 6 if set indicates strong encryption has been used for the entry
		/// </summary>
		StrongEncryption = 64,

		/// <summary>
		/// Bit 12 is reserved for enhanced compression
		/// </summary>
		EnhancedCompress = 4096,

		/// <summary>
		/// Bit 13 is set when encrypting the Central Directory - not currently supported.
		/// </summary>
		HeaderMasked = 8192,
	}
}
