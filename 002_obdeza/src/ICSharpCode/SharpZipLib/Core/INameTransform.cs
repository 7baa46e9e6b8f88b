namespace ICSharpCode.SharpZipLib.Core
{
	/// <summary>
	/// INameTransform defines how file system names are turned into zip names.
	/// </summary>
	public interface INameTransform
	{
		/// <summary>
		/// Given a file name determine the zip file name to use
		/// </summary>
		/// <param name="name">The file name to convert</param>
		/// <returns>The converted file name</returns>
		string TransformFile(string name);

		/// <summary>
		/// Given a directory name determine the zip file name to use
		/// </summary>
		/// <param name="name">The directory name to convert</param>
		/// <returns>The converted directory name</returns>
		string TransformDirectory(string name);
	}
}
