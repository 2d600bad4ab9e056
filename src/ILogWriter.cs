/*
 * Contract for log destinations: each call receives one fully formatted line.
 */
namespace Zenrefen.Log
{
	public interface ILogWriter
	{
		void WriteMessage ( string completedMessage );
	}
}
