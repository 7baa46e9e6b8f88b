using System;

namespace ICSharpCode.SharpZipLib.Core
{
	#region FileFailureHandling Delegate

	/// <summary>
	/// Delegate invoked during processing of files.
	/// </summary>
	public delegate void ProcessFileDelegate(object sender, ScanEventArgs e);
	#endregion // FileFailureHandling Delegate

	/// <summary>
	/// Arguments passed when scan failures are detected.
	/// </summary>
	public class ScanFailureEventArgs : EventArgs
	{
		/// <summary>
		/// Initialise a new instance of <see cref="ScanFailureEventArgs"/>
		/// </summary>
		/// <param name="name">The name to apply.</param>
		/// <param name="e">The exception to use.</param>
		public ScanFailureEventArgs(string name, Exception e) : base()
		{
		}
	}

	/// <summary>
	/// Delegate invoked when a file can't be processed.
	/// </summary>
	public delegate void FileFailureDelegate(object sender, ScanFailureEventArgs e);

	/// <summary>
	/// Delegate invoked when a directory failure is detected.
	/// </summary>
	public delegate void DirectoryFailureDelegate(object sender, ScanFailureEventArgs e);
}
