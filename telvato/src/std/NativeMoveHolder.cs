/*
 * A struct with no managed fields; Assign passes the target and source pointers, in that order,
 * straight to Module1.fku.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

namespace std
{
	[DebugInfoInPDB]
	[MiscellaneousBits(64)]
	[NativeCppClass]
	internal struct NativeMoveHolder
	{
		unsafe public static void Assign(NativeMoveHolder *target, NativeMoveHolder *source)
		{
			Module1.fku(target, source);
		}
	}
}
