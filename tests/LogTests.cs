/*
 * Tests drive the static Log through a ListWriter that records each completed message, so
 * assertions check the exact text a writer receives. The constructor switches Log to direct
 * logging at enable level 0 and registers the writer, and Dispose removes it, so level and method
 * changes made by one test are reset before the next. Trace listeners added in a test are removed
 * inside it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace Zenrefen.Log
{
	// Log is static: its tests stay in one class, which xunit runs one test at a time.
	public class LogTests : IDisposable
	{
		class ListWriter : ILogWriter
		{
			public List<string> Lines = new List<string> ();

			public void WriteMessage ( string completedMessage )
			{
				Lines.Add ( completedMessage );
			}
		}

		ListWriter writer = new ListWriter ();

		public LogTests ()
		{
			Log.LoggingMethod = LoggingMethod.Direct;
			Log.WriteEnableLevel = 0;
			Log.AddWriter ( writer );
		}

		public void Dispose ()
		{
			Log.RemoveWriter ( writer );
		}

		[Fact]
		public void WriteLineStampsThreadTimeAndLevel ()
		{
			// The time is read before and after the call, so a second boundary crossed during
			// WriteLine still matches one of the two expected strings.
			string before = DateTime.Now.ToString ( "yyyy-MM-dd HH:mm:ss" );
			Log.WriteLine ( "hello" );
			string after = DateTime.Now.ToString ( "yyyy-MM-dd HH:mm:ss" );
			string id = "[" + Environment.CurrentManagedThreadId + "][";
			Assert.Contains ( writer.Lines[0], new[] { id + before + "][0]hello", id + after + "][0]hello" } );
		}

		[Fact]
		public void LevelsUpToWriteEnableLevelReachWritersUntilRemoved ()
		{
			Log.WriteEnableLevel = 2;
			Log.WriteLine ( "two", 2 );
			Log.WriteLine ( "three", 3 );
			// Level 3 exceeds the enable level of 2 and is dropped; after removal even the enabled
			// level 1 never arrives, leaving one line.
			Log.RemoveWriter ( writer );
			Log.WriteLine ( "removed", 1 );
			Assert.Single ( writer.Lines );
			Assert.EndsWith ( "][2]two", writer.Lines[0] );
		}

		[Fact]
		public void AwaitWritesLaterStampedWithTheCallersThread ()
		{
			Log.LoggingMethod = LoggingMethod.Await;
			Log.WriteLine ( "hello" );
			// Await mode writes later, so the test polls up to five seconds before checking the
			// calling thread's id.
			Assert.True ( SpinWait.SpinUntil ( () => writer.Lines.Count > 0, 5000 ) );
			Assert.StartsWith ( "[" + Environment.CurrentManagedThreadId + "][", writer.Lines[0] );
		}

		[Fact]
		public void NicknameNamesItsLevelUntilRemoved ()
		{
			Log.WriteEnableLevel = 9;
			Log.AddLevelNickname ( 9, "TRACE" );
			// A level can hold only one nickname; adding another throws.
			Assert.Throws<ArgumentException> ( () => Log.AddLevelNickname ( 9, "again" ) );
			Log.WriteLine ( "a", 9 );
			Log.RemoveLevelNickname ( 9 );
			Log.WriteLine ( "b", 9 );
			Assert.EndsWith ( "][TRACE]a", writer.Lines[0] );
			Assert.EndsWith ( "][9]b", writer.Lines[1] );
		}

		[Fact]
		public void StreamLogWriterWritesEachLineAndDisposeClosesTheStream ()
		{
			MemoryStream stream = new MemoryStream ();
			StreamLogWriter streamWriter = new StreamLogWriter ( stream );
			Log.AddWriter ( streamWriter );
			Log.WriteLine ( "hello" );
			Log.RemoveWriter ( streamWriter );
			Assert.EndsWith ( "]hello" + Environment.NewLine, Encoding.UTF8.GetString ( stream.ToArray () ) );
			streamWriter.Dispose ();
			// Disposing the StreamLogWriter closes the stream it was given.
			Assert.False ( stream.CanRead );
		}

		[Fact]
		public void DebugLogWriterSendsEachLineToTraceListeners ()
		{
			StringWriter output = new StringWriter ();
			TextWriterTraceListener listener = new TextWriterTraceListener ( output );
			Trace.Listeners.Add ( listener );
			DebugLogWriter debugWriter = new DebugLogWriter ();
			Log.AddWriter ( debugWriter );
			Log.WriteLine ( "hello" );
			Log.RemoveWriter ( debugWriter );
			Trace.Listeners.Remove ( listener );
			Assert.EndsWith ( "]hello" + Environment.NewLine, output.ToString () );
		}
	}
}
