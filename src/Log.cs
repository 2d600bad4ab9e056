/*
 * Formats log messages with the thread id, local time and a level label, then hands each line to
 * every registered writer. WriteLine records the thread and time at the call, then either writes
 * at once or, in Await mode, chains the write onto the previous one so writes run one after
 * another on the thread pool. The writer list, the nickname table, the enable level and the mode
 * are shared static state.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.Runtime.CompilerServices;

namespace Zenrefen.Log
{
	public enum LoggingMethod
	{
		Direct,
		Await,
	}

	public static class Log
	{
		static List<ILogWriter> loggingWriters = new List<ILogWriter> ();
		static LoggingMethod loggingMethod = LoggingMethod.Await;
		static Dictionary<uint, string> levelNickname = new Dictionary<uint, string> ();
		// Each Await write starts after the one before it, so lines keep the order of the calls.
		static object awaitOrder = new object ();
		static Task lastWrite = Task.CompletedTask;

		public static LoggingMethod LoggingMethod { get => loggingMethod; set => loggingMethod = value; }

		static uint enableLevel = 0u;
		public static uint WriteEnableLevel { get => enableLevel; set => enableLevel = value; }

		public static void AddWriter ( ILogWriter writer )
		{
			lock ( loggingWriters )
				loggingWriters.Add ( writer );
		}
		public static void RemoveWriter ( ILogWriter writer )
		{
			lock ( loggingWriters )
				loggingWriters.Remove ( writer );
		}

		public static void AddLevelNickname ( uint level, string nickname )
		{
			levelNickname.Add ( level, nickname );
		}
		public static void RemoveLevelNickname ( uint level )
		{
			levelNickname.Remove ( level );
		}

		public static async void WriteLine(string message, uint level = 0)
		{
			// Thread and time are taken here, so Await writes still show the caller's thread and
			// call time rather than the pool thread's.
			int threadId = Thread.CurrentThread.ManagedThreadId;
			DateTime currentTime = DateTime.Now;
			
			switch ( loggingMethod )
			{
				case LoggingMethod.Await:
					Task write;
					// ContinueWith yields a task of a task; Unwrap makes write finish only when
					// the inner write does, so the next write waits for it.
					lock ( awaitOrder )
						write = lastWrite = lastWrite.ContinueWith ( t => TaskEx.Run ( () => WriteToStream ( message, level, threadId, currentTime ) ) ).Unwrap ();
					await write;
					break;
				case LoggingMethod.Direct:
					WriteToStream ( message, level, threadId, currentTime );
					break;
			}
		}

		static void WriteToStream(string message, uint level, int threadId, DateTime dateTime)
		{
			// Only levels up to and including WriteEnableLevel are written.
			if ( level > enableLevel )
				return;
			
			string nickname;
			// A level with no nickname shows as its number; for example, level 3 becomes [3].
			if ( !levelNickname.TryGetValue ( level, out nickname ) )
				nickname = level.ToString ();
			
			string completedMessage = string.Format ( "[{0}][{1}][{2}]{3}", threadId, dateTime.ToString ( "yyyy-MM-dd HH:mm:ss" ), nickname, message );

			lock ( loggingWriters )
				foreach ( ILogWriter i in loggingWriters )
					i.WriteMessage ( completedMessage );
		}
	}
}
