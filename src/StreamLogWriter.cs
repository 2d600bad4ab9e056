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
			// The StreamWriter is not flushed after each line, so output may stay buffered until
			// Dispose.
			textWriter = new StreamWriter ( baseStream );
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
