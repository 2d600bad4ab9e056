using System;
using System.IO;

namespace Zenrefen.Log
{
	public class StreamLogWriter : ILogWriter, IDisposable
	{
		Stream baseStream;
		TextWriter textWriter;

		public Stream BaseStream { get => baseStream; }

		public StreamLogWriter ( Stream stream )
		{
			baseStream = stream;
			// AutoFlush hands each line on to the stream as soon as it is written.
			textWriter = new StreamWriter ( baseStream ) { AutoFlush = true };
		}
		
		public void WriteMessage ( string completedMessage )
		{
			textWriter.WriteLine ( completedMessage );
		}

		public void Dispose ()
		{
			baseStream = null;
			// Disposing the StreamWriter also disposes the stream passed to the constructor.
			textWriter.Dispose ();
		}
	}
}
