using System.Runtime.InteropServices;

// The standard-library containers that Page.aspx.cs reaches through pointers and byte offsets. No native code exists
// any more: each is a plain unmanaged struct. Only ByteBuffer (vector<unsigned char>, the project preview) is used;
// its data pointer sits at 0xC, where GetBufferElement reads it, and its size and capacity lie past every 32-bit
// write that Page.aspx.cs makes.
namespace std
{
	[StructLayout(LayoutKind.Explicit, Size = 0x28)]
	internal unsafe struct ByteBuffer
	{
		[FieldOffset(0xC)] internal byte* Data;
		[FieldOffset(0x18)] internal uint Size;
		[FieldOffset(0x1C)] internal uint Capacity;
	}

	internal struct ByteAllocator { }
	internal struct ByteCursorBase { }
	internal struct ByteCursor { }
	internal struct ByteView { }
	internal struct PointVector { }
	internal struct IntVector { }
	internal struct IntVectorIterator { }

	internal struct TreeMap
	{
		internal struct iterator { }
	}

	internal struct TreeNodeBase
	{
		internal struct _Node { }
	}

	internal struct TreeHolder { }
	internal struct TreeWrapper { }
	internal struct TreeHead { }

	internal struct LinkedList
	{
		internal struct iterator { }
		internal struct const_iterator { }
	}

	internal struct MapNodeBase
	{
		internal struct _Node { }
	}

	internal struct ListWrapper { }

	internal struct MapContainer
	{
		internal struct MapIterator { }
	}

	internal struct MapNodeBase2
	{
		internal struct _Node { }
	}

	internal struct MapIteratorBase { }

	internal struct StringList
	{
		internal struct _Node { }
		internal struct const_iterator { }
	}

	internal struct StringSet
	{
		internal struct _Node { }
		internal struct const_iterator { }
	}

	internal struct StringSetNode { }
	internal struct Element { }
	internal struct ElementRef { }
	internal struct ElementHolder { }
	internal struct ElementComparer { }
	internal struct ListComparer { }
	internal struct ListNodeA { }
	internal struct ListNodeB { }
	internal struct ListNodeC { }
	internal struct ListNodeD { }
	internal struct ListNodeE { }
	internal struct ListNodeF { }
	internal struct ListNodeG { }
	internal struct ListNodeH { }
	internal struct ListNodeI { }
	internal struct ListNodeJ { }
	internal struct ListNodeK { }
	internal struct MapNodeA { }
	internal struct MapNodeB { }
	internal struct MapNodeC { }
	internal struct MapNodeD { }
	internal struct MapNodeE { }
	internal struct MapNodeF { }
	internal struct MapNodeG { }
	internal struct _Container_base_aux { }
	internal struct _Iterator_base_aux { }

	/// <summary>The selected GTLs of the current page, as the SP4 engine aligns them (a handle, see telvato.HandleTable).</summary>
	public struct GtlAlignmentSet { }
}
