/*
 * A four-byte native-layout struct with no managed fields; Swap and Reset hand their pointers
 * unchanged to Module1.fym and Module1.fyn, which do all the work.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace boost
{
	[StructLayout(LayoutKind.Sequential, Size=4)]
	[DebugInfoInPDB]
	[MiscellaneousBits(64)]
	[NativeCppClass]
	internal struct NativeSizedHandle
	{
		unsafe public static void Swap(NativeSizedHandle *first, NativeSizedHandle *second)
		{
			Module1.fym(first, second);
		}

		unsafe public static void Reset(NativeSizedHandle *handle)
		{
			Module1.fyn(handle);
		}
	}
}
