/*
 * Passes each finished log line to Debug.WriteLine for debugger output.
 */
using System.Diagnostics;

namespace Zenrefen.Log
{
	public class DebugLogWriter : ILogWriter
	{
		public void WriteMessage ( string completedMessage )
		{
			Debug.WriteLine ( completedMessage );
		}
	}
}
