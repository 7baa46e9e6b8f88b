using System;

namespace ICSharpCode.SharpZipLib.Core
{
	#region ScanEventArgs

	/// <summary>
	/// Event arguments for scanning.
	/// </summary>
	public class ScanEventArgs : EventArgs
	{
		#region Constructors

		/// <summary>
		/// Initialise a new instance of <see cref="ScanEventArgs"></see>
		/// </summary>
		/// <param name="name">The file or directory name.</param>
		public ScanEventArgs(string name)
		{
			// Scanning continues by default. A handler can set ContinueRunning to false to ask
			// that scanning stop.
			name_ = name;
			ContinueRunning = true;
		}

		#endregion Constructors

		#region Properties
		/// <summary>
		/// The name for this event.
		/// </summary>
		public string Name {
			get { return name_; }
		}

		/// <summary>
		/// Get set a value indicating if scanning should continue or not.
		/// </summary>
		public bool ContinueRunning {
			get { return continueRunning_; }
			set { continueRunning_ = value; }
		}
		#endregion Properties

		#region Instance Fields
		string name_;
		bool continueRunning_;
		#endregion Instance Fields
	}
	#endregion ScanEventArgs
}
