/*
 * A struct with no managed fields; Assign passes the target and source pointers, in that order,
 * straight to Module1.fle.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

namespace std
{
	[DebugInfoInPDB]
	[MiscellaneousBits(64)]
	[NativeCppClass]
	internal struct NativeRefHolder
	{
		unsafe public static void Assign(NativeRefHolder *target, NativeRefHolder *source)
		{
			Module1.fle(target, source);
		}
	}
}
