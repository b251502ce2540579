/*
 * A struct with no managed fields; Assign passes the target and source pointers, in that order,
 * straight to Module1.gfy.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

namespace std
{
	[DebugInfoInPDB]
	[MiscellaneousBits(64)]
	[NativeCppClass]
	internal struct NativeAssignable
	{
		unsafe public static void Assign(NativeAssignable *target, NativeAssignable *source)
		{
			Module1.gfy(target, source);
		}
	}
}
