using System;

using torneTec.Veos.Common.Libraries.VeosTypes;

namespace torneTec.Veos.Common.Components.BuildManager.Exceptions
{
	/// <summary>
	/// Exception that is thrown when there are problems when interaction with build manager.
	/// </summary>
	public class BuildManagerException : OffSimBaseException
	{
		#region ctors

		/// <summary>
		/// Initializes a new instance of the <see cref="BuildManagerException"/> class.
		/// </summary>
		/// <param name="message">The exception message.</param>
		public BuildManagerException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BuildManagerException"/> class.
		/// </summary>
		/// <param name="message">The exception message.</param>
		/// <param name="innerException">The exception that occured while using the builders.</param>
		public BuildManagerException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		#endregion
	}
}
