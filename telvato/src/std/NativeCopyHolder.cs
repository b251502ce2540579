/*
 * A struct with no managed fields; Assign passes the target and source pointers, in that order,
 * straight to Module1.fkj.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

namespace std
{
	[DebugInfoInPDB]
	[MiscellaneousBits(64)]
	[NativeCppClass]
	internal struct NativeCopyHolder
	{
		unsafe public static void Assign(NativeCopyHolder *target, NativeCopyHolder *source)
		{
			Module1.fkj(target, source);
		}
	}
}
