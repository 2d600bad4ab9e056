using System.Diagnostics;
using System.IO;
using Zenrefen.Log;

// Writes each argument after the first as a line, to the console through the debug output
// and into the file that the first argument names.
Trace.Listeners.Add ( new ConsoleTraceListener () );
Log.AddWriter ( new DebugLogWriter () );
Log.AddWriter ( new StreamLogWriter ( File.Create ( args[0] ) ) );
Log.AddLevelNickname ( 0, "INFO" );
Log.LoggingMethod = LoggingMethod.Direct;
for ( int i = 1; i < args.Length; i++ )
	Log.WriteLine ( args[i] );
