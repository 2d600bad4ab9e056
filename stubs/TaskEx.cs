// Stand-in for TaskEx of Microsoft.Bcl.Async, which NuGet here does not serve:
// only the Run ( Action ) that src/Log.cs calls, handed on to Task.Run.
using System;
using System.Threading.Tasks;

namespace Microsoft.Runtime.CompilerServices
{
	public static class TaskEx
	{
		public static Task Run ( Action action )
		{
			return Task.Run ( action );
		}
	}
}
