using System;

namespace ICSharpCode.SharpZipLib.Core
{
	#region DirectoryFailureHandling Delegate

	/// <summary>
	/// Delegate invoked during processing of directories.
	/// </summary>
	public delegate void ProcessDirectoryDelegate(object Sender, DirectoryEventArgs e);

	#endregion // DirectoryFailureHandling Delegate

	/// <summary>
	/// Event arguments for Directories.
	/// </summary>
	public class DirectoryEventArgs : EventArgs
	{

	}
}
