/*
 * Provides, over unmanaged memory, the helpers for a byte vector, debug iterators, red-black trees
 * and an intrusive reference count. Byte buffers grow by reallocating to exactly the size asked
 * for, and they keep their memory when shrunk. Iterators keep their owner at 0x0 and their node at
 * 0x4, and equality first checks that the owners match. Tree copying, freeing, min/max and
 * increment are written once on raw bytes, with the node size and the offset of the node's nil
 * flag byte as parameters. The LinkedList and StringList kinds walk the same left/parent/right
 * links as TreeMap. Memory from AllocateBytes is released through delete, which is FreeHGlobal.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using N = std.TreeNodeBase._Node;
using M = std.MapNodeBase._Node;

/// <summary>
/// The standard-library helpers that Page.aspx.cs calls and no file held. Their memory comes from the process heap
/// (Marshal.AllocHGlobal); the containers keep the 32-bit layout that Page.aspx.cs reads (links at 0x0/0x4/0x8, the
/// owning container and the node of an iterator at 0x0 and 0x4), so only the byte buffer works on 64-bit.
/// </summary>
internal partial class Module1
{
	/// <summary>
	/// Bytes allocated per TreeMap node; CopyNodes copies this many bytes, and the nil flag read at
	/// 0x15 lies inside them.
	/// </summary>
	private const int TreeNodeSize = 0x18;
	/// <summary>
	/// Bytes allocated per LinkedList node; the nil flag read at 0x29 lies inside them.
	/// </summary>
	private const int ListNodeSize = 0x30;

	// --- byte buffer (vector<unsigned char>) ---

	internal static unsafe std.ByteBuffer* NewByteBuffer()
	{
		// The struct is zeroed through default, so Data starts null and Size and Capacity start at
		// 0. GC never reclaims it; only FreeByteBuffer does.
		std.ByteBuffer* buffer = (std.ByteBuffer*)Marshal.AllocHGlobal(sizeof(std.ByteBuffer));
		*buffer = default(std.ByteBuffer);
		return buffer;
	}

	/// <summary>
	/// A null buffer is ignored. Otherwise the data block is freed first, then the struct itself.
	/// </summary>
	internal static unsafe void FreeByteBuffer(std.ByteBuffer* self)
	{
		if (self != null)
		{
			if (self->Data != null)
				delete(self->Data);
			Marshal.FreeHGlobal((IntPtr)self);
		}
	}

	internal static unsafe uint GetByteBufferSize(std.ByteBuffer* self)
	{
		return self->Size;
	}

	/// <summary>
	/// ResizeBuffer compares against this, so any size above 2147483647 throws a length error even
	/// though Size is a uint.
	/// </summary>
	internal static unsafe uint GetMaxByteCount(std.ByteBuffer* self)
	{
		return int.MaxValue;
	}

	/// <summary>
	/// Valid positions run from 0 to Size-1. With Size 4, position 4 throws ArgumentException, even
	/// when Capacity is larger.
	/// </summary>
	internal static unsafe byte* GetMutableBufferElement(std.ByteBuffer* self, uint _Pos)
	{
		if (_Pos >= self->Size)
			_invalid_parameter_noinfo();
		return self->Data + _Pos;
	}

	/// <summary>
	/// Capacity grows to exactly _Newsize, so each growth reallocates and copies. For example, with
	/// Size 3 and Capacity 3, resizing to 5 with 0xFF allocates 5 bytes, copies 3 and fills bytes 3
	/// and 4 with 0xFF. Resizing to 2 afterwards only sets Size to 2 and keeps the 5-byte block.
	/// </summary>
	internal static unsafe void ResizeBuffer(std.ByteBuffer* self, uint _Newsize, byte _Val)
	{
		if (_Newsize > GetMaxByteCount(self))
			ThrowLengthError();
		if (_Newsize > self->Capacity)
		{
			byte* data = AllocateBytes(null, _Newsize);
			if (self->Data != null)
			{
				// Only the Size bytes in use are carried over, not the whole old capacity.
				CopyBytes(self->Data, self->Data + self->Size, data);
				delete(self->Data);
			}
			self->Data = data;
			self->Capacity = _Newsize;
		}
		// The fill starts at the old Size. Shrinking and then growing again refills the reused
		// bytes with _Val rather than bringing back their old contents.
		if (_Newsize > self->Size)
			UninitializedFillBytes(self->Data + self->Size, _Newsize - self->Size, &_Val, null);
		self->Size = _Newsize;
	}

	/// <summary>
	/// Data and Capacity are kept, so a later resize up to the old capacity allocates nothing.
	/// </summary>
	internal static unsafe void EraseAllBytes(std.ByteBuffer* self)
	{
		self->Size = 0;
	}

	internal static unsafe byte* CopyBytes(byte* _First, byte* _Last, byte* _Dest)
	{
		// The count comes from the pointer difference, so equal pointers copy nothing. The
		// destination size given to MemoryCopy is the same count, so the caller must make sure
		// _Dest has room.
		long count = _Last - _First;
		Buffer.MemoryCopy(_First, _Dest, count, count);
		return _Dest + count;
	}

	internal static unsafe byte* CopyBytesUninitialized(std.ByteBuffer* self, byte* _First, byte* _Last, byte* _Dest)
	{
		return CopyBytes(_First, _Last, _Dest);
	}

	internal static unsafe byte* AllocateBytes(std.ByteAllocator* self, uint _Count)
	{
		// The allocator argument is ignored, and the memory comes back uninitialized.
		return (byte*)Marshal.AllocHGlobal((IntPtr)(long)_Count);
	}

	internal static unsafe void DestroyBytes(byte* _First, byte* _Last, std.ByteAllocator* _Al)
	{
		// Bytes have no destructor.
	}

	internal static unsafe void UninitializedFillBytes(byte* _First, uint _Count, byte* _Val, std.ByteAllocator* _Al)
	{
		// Writes _Count copies of the single byte at *_Val.
		for (uint i = 0; i < _Count; i++)
			_First[i] = *_Val;
	}

	internal static void ThrowLengthError()
	{
		throw new InvalidOperationException("vector<T> too long");
	}

	internal static unsafe void delete(void* _Ptr)
	{
		// Frees memory from AllocHGlobal, which is the source of every block released through this
		// method in the file.
		Marshal.FreeHGlobal((IntPtr)_Ptr);
	}

	internal static void _invalid_parameter_noinfo()
	{
		throw new ArgumentException("Invalid parameter passed to a container function.");
	}

	// --- debug-iterator bases: owning container at 0x0 ---

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasContainer(std._Iterator_base_aux* self)
	{
		// The first 4 bytes hold the owner's address as an int; zero means the iterator is
		// detached.
		return *(int*)self != 0;
	}

	internal static unsafe std._Container_base_aux* GetContainer(std._Iterator_base_aux* self)
	{
		return (std._Container_base_aux*)(*(int*)self);
	}

	/// <summary>
	/// The owner pointer is stored truncated to 32 bits.
	/// </summary>
	internal static unsafe void AdoptContainer(std._Iterator_base_aux* self, std._Container_base_aux* _Parent)
	{
		*(int*)self = (int)_Parent;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsCompatibleIterator(std._Iterator_base_aux* self, std._Iterator_base_aux* _Other)
	{
		// Iterators count as compatible when their owner fields are equal, and two detached
		// iterators (both 0) also match.
		return *(int*)self == *(int*)_Other;
	}

	internal static unsafe void DestroyIteratorBase(std._Iterator_base_aux* self)
	{
		*(int*)self = 0;
	}

	/// <summary>
	/// Clears the owner field and returns self, so the call can be chained.
	/// </summary>
	internal static unsafe std.ByteCursorBase* InitByteCursorBase(std.ByteCursorBase* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal static unsafe std.MapIteratorBase* InitMapIteratorBase(std.MapIteratorBase* self)
	{
		*(int*)self = 0;
		return self;
	}

	// --- iterators: node at 0x4 ---

	private static unsafe void InitIterator(void* self, void* node, void* container)
	{
		// The owner goes first at 0x0, then the node at 0x4, both stored as 32-bit values.
		AdoptContainer((std._Iterator_base_aux*)self, (std._Container_base_aux*)container);
		*(int*)((byte*)self + 0x4) = (int)node;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	private static unsafe bool IsIteratorEqual(void* self, void* _Right)
	{
		// Comparing iterators of different containers throws instead of returning false.
		if (!IsCompatibleIterator((std._Iterator_base_aux*)self, (std._Iterator_base_aux*)_Right))
			_invalid_parameter_noinfo();
		// Equal iterators point at the same node, for example two end iterators of one list.
		return *(int*)((byte*)self + 0x4) == *(int*)((byte*)_Right + 0x4);
	}

	/// <summary>
	/// This and the Init methods below all differ only in the pointer types they accept.
	/// </summary>
	internal static unsafe void InitIntVectorIterator(std.IntVectorIterator* self, int* _Ptr, std._Container_base_aux* _Pvector)
	{
		InitIterator(self, _Ptr, _Pvector);
	}

	internal static unsafe void InitListConstIterator(std.LinkedList.const_iterator* self, M* _Pnode, std.LinkedList* _Plist)
	{
		InitIterator(self, _Pnode, _Plist);
	}

	internal static unsafe void InitListIterator(std.LinkedList.iterator* self, M* _Pnode, std.LinkedList* _Plist)
	{
		InitIterator(self, _Pnode, _Plist);
	}

	internal static unsafe void InitStringListIterator(std.StringList.const_iterator* self, std.StringList._Node* _Pnode, std.StringList* _Plist)
	{
		InitIterator(self, _Pnode, _Plist);
	}

	internal static unsafe void InitStringSetIterator(std.StringSet.const_iterator* self, std.StringSet._Node* _Pnode, std.StringSet* _Pset)
	{
		InitIterator(self, _Pnode, _Pset);
	}

	internal static unsafe void InitTreeIterator(std.TreeMap.iterator* self, N* _Pnode, std.TreeMap* _Ptree)
	{
		InitIterator(self, _Pnode, _Ptree);
	}

	/// <summary>In-order successor in a tree whose nodes hold left, parent and right at 0x0/0x4/0x8.</summary>
	private static unsafe void IncrementTreeIterator(void* self, int nilOffset)
	{
		byte* node = (byte*)(*(int*)((byte*)self + 0x4));
		// Incrementing an iterator that sits on a nil node throws.
		if (node[nilOffset] != 0)
			_invalid_parameter_noinfo();
		byte* right = (byte*)(*(int*)(node + 0x8));
		// When the right child is real, the successor is the leftmost node of the right subtree.
		if (right[nilOffset] == 0)
		{
			node = right;
			for (byte* left = (byte*)(*(int*)node); left[nilOffset] == 0; left = (byte*)(*(int*)node))
				node = left;
		}
		else
		{
			byte* parent;
			// Otherwise it climbs while the node is its parent's right child. For a tree with root
			// 2 and children 1 and 3, stepping from 1 stops at once at parent 2. Stepping from 3
			// climbs to 2, whose parent is the nil head, so the iterator lands on the head.
			while ((parent = (byte*)(*(int*)(node + 0x4)))[nilOffset] == 0 && node == (byte*)(*(int*)(parent + 0x8)))
				node = parent;
			node = parent;
		}
		*(int*)((byte*)self + 0x4) = (int)node;
	}

	internal static unsafe void IncrementListConstIterator(std.LinkedList.const_iterator* self)
	{
		// The list's nodes are walked as a tree, with its nil flag byte at 0x29.
		IncrementTreeIterator(self, 0x29);
	}

	internal static unsafe void IncrementStringListIterator(std.StringList.const_iterator* self)
	{
		IncrementTreeIterator(self, 0x15);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsIntVectorIteratorEqual(std.IntVectorIterator* self, std.IntVectorIterator* _Right)
	{
		return IsIteratorEqual(self, _Right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsListConstIteratorEqual(std.LinkedList.const_iterator* self, std.LinkedList.const_iterator* _Right)
	{
		return IsIteratorEqual(self, _Right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsStringListIteratorEqual(std.StringList.const_iterator* self, std.StringList.const_iterator* _Right)
	{
		return IsIteratorEqual(self, _Right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsStringSetIteratorEqual(std.StringSet.const_iterator* self, std.StringSet.const_iterator* _Right)
	{
		return IsIteratorEqual(self, _Right);
	}

	internal static unsafe std.StringSetNode* GetStringSetIteratorNode(std.StringSet.const_iterator* self)
	{
		// Returns the 32-bit node slot at 0x4 as a StringSetNode pointer.
		return (std.StringSetNode*)(*(int*)((byte*)self + 0x4));
	}

	// --- red-black trees: head at 0x18, size at 0x1C ---

	private static unsafe byte* BuyHeadNode(int size)
	{
		byte* node = AllocateBytes(null, (uint)size);
		// All bytes are cleared first. Then all three links point to the node itself, which makes
		// an empty tree's head its own left, parent and right.
		for (int i = 0; i < size; i++)
			node[i] = 0;
		*(int*)node = *(int*)(node + 0x4) = *(int*)(node + 0x8) = (int)node;
		return node;
	}

	internal static unsafe N* BuyTreeHeadNode(std.TreeMap* self)
	{
		return (N*)BuyHeadNode(TreeNodeSize);
	}

	internal static unsafe M* BuyListHeadNode(std.LinkedList* self)
	{
		return (M*)BuyHeadNode(ListNodeSize);
	}

	private static unsafe byte* CopyNodes(byte* root, byte* where, byte* head, int size, int nilOffset)
	{
		// A nil source node maps to the destination's head, so the copy's leaves link to its own
		// sentinel.
		if (root[nilOffset] != 0)
			return head;
		byte* node = AllocateBytes(null, (uint)size);
		// The node's bytes are copied as they are, so any pointers inside the value are shared,
		// not duplicated. After that, the parent is set to where, and both children are copied
		// recursively with the new node as their parent.
		CopyBytes(root, root + size, node);
		*(int*)(node + 0x4) = (int)where;
		*(int*)node = (int)CopyNodes((byte*)(*(int*)root), node, head, size, nilOffset);
		*(int*)(node + 0x8) = (int)CopyNodes((byte*)(*(int*)(root + 0x8)), node, head, size, nilOffset);
		return node;
	}

	private static unsafe void FreeNodes(byte* node, int nilOffset)
	{
		// Recurses only into right subtrees and walks down the left side in a loop. It stops at a
		// nil node, so the head is never freed here.
		while (node[nilOffset] == 0)
		{
			FreeNodes((byte*)(*(int*)(node + 0x8)), nilOffset);
			byte* left = (byte*)(*(int*)node);
			delete(node);
			node = left;
		}
	}

	private static unsafe byte* GetExtremeNode(byte* node, int linkOffset, int nilOffset)
	{
		// Follows the link at linkOffset (0x0 gives the minimum, 0x8 the maximum) until the next
		// node is nil. The starting node must itself be real.
		for (byte* next = (byte*)(*(int*)(node + linkOffset)); next[nilOffset] == 0; next = (byte*)(*(int*)(node + linkOffset)))
			node = next;
		return node;
	}

	internal static unsafe N* CopySubtree(std.TreeMap* self, N* _Rootnode, N* _Wherenode)
	{
		// The destination tree's head pointer is read from offset 0x18 of the container.
		return (N*)CopyNodes((byte*)_Rootnode, (byte*)_Wherenode, *(byte**)((byte*)self + 0x18), TreeNodeSize, 0x15);
	}

	internal static unsafe M* CopyListSubtree(std.LinkedList* self, M* _Rootnode, M* _Wherenode)
	{
		return (M*)CopyNodes((byte*)_Rootnode, (byte*)_Wherenode, *(byte**)((byte*)self + 0x18), ListNodeSize, 0x29);
	}

	internal static unsafe N* GetTreeMin(N* _Pnode)
	{
		return (N*)GetExtremeNode((byte*)_Pnode, 0x0, 0x15);
	}

	internal static unsafe N* GetTreeMax(N* _Pnode)
	{
		return (N*)GetExtremeNode((byte*)_Pnode, 0x8, 0x15);
	}

	internal static unsafe M* GetListMin(M* _Pnode)
	{
		return (M*)GetExtremeNode((byte*)_Pnode, 0x0, 0x29);
	}

	internal static unsafe M* GetListMax(M* _Pnode)
	{
		return (M*)GetExtremeNode((byte*)_Pnode, 0x8, 0x29);
	}

	internal static unsafe N** GetTreeNodeParentSlot(N* _Pnode)
	{
		// Returns the address of the parent link, so callers can rewrite it in place.
		return (N**)((byte*)_Pnode + 0x4);
	}

	internal static unsafe M** GetListNodeParentSlot(M* _Pnode)
	{
		return (M**)((byte*)_Pnode + 0x4);
	}

	internal static unsafe M** GetListRightmostSlot(std.LinkedList* self)
	{
		// Passes the head, read from 0x18, to GetMapNodeRightSlot.
		return GetMapNodeRightSlot(*(M**)((byte*)self + 0x18));
	}

	internal static unsafe std.StringList._Node** GetStringListLeftmostSlot(std.StringList* self)
	{
		// The head's address is returned reinterpreted as the address of its link at 0x0.
		return (std.StringList._Node**)(*(std.StringList._Node**)((byte*)self + 0x18));
	}

	internal static unsafe std.StringSet._Node** GetStringSetLeftmostSlot(std.StringSet* self)
	{
		return (std.StringSet._Node**)(*(std.StringSet._Node**)((byte*)self + 0x18));
	}

	internal static unsafe uint GetTreeSize(std.TreeMap* self)
	{
		// The count at 0x1C is read as int and then reinterpreted as uint.
		return (uint)(*(int*)((byte*)self + 0x1C));
	}

	internal static unsafe uint GetListSize(std.LinkedList* self)
	{
		return (uint)(*(int*)((byte*)self + 0x1C));
	}

	internal static unsafe uint GetStringSetCount(std.StringSet* self)
	{
		return (uint)(*(int*)((byte*)self + 0x1C));
	}

	internal static unsafe std.TreeHolder* GetTreeNodeHolder(N* _Pnode)
	{
		// The value starts at 0xC, right after the three 4-byte links.
		return (std.TreeHolder*)((byte*)_Pnode + 0xC);
	}

	internal static unsafe uint* GetStringListNodeValue(std.StringList._Node* _Pnode)
	{
		return (uint*)((byte*)_Pnode + 0xC);
	}

	internal static unsafe void DestroyTreeNodeValue(std.TreeHead* self, N* _Pnode)
	{
		// Only resets the holder. The node's memory is freed separately by DeallocateTreeNode,
		// which ignores _Count.
		ResetTreeHolder(GetTreeNodeHolder(_Pnode));
	}

	internal static unsafe void DeallocateTreeNode(std.TreeHead* self, N* _Pnode, uint _Count)
	{
		delete(_Pnode);
	}

	internal static unsafe void DestroyTreeMap(std.TreeMap* self)
	{
		// ResetTreeMap runs while the head still exists; only then is the head freed and its slot
		// nulled.
		ResetTreeMap(self);
		delete(*(N**)((byte*)self + 0x18));
		*(N**)((byte*)self + 0x18) = null;
	}

	internal static unsafe void DestroyLinkedList(std.LinkedList* self)
	{
		// Nodes hanging from the root slot are freed before the head that bounds them.
		FreeNodes((byte*)*GetListRootSlot(self), 0x29);
		delete(*(M**)((byte*)self + 0x18));
		*(M**)((byte*)self + 0x18) = null;
	}

	internal static unsafe std.TreeMap* AssignTreeContents(std.TreeMap* self, std.TreeMap* _Right)
	{
		// The self-assignment guard keeps the reset from emptying the source before it is copied.
		if (self != _Right)
		{
			ResetTreeMap(self);
			AssignTreeMap(self, _Right);
		}
		return self;
	}

	internal static unsafe std.LinkedList* AssignListContents(std.LinkedList* self, std.LinkedList* _Right)
	{
		if (self != _Right)
		{
			FreeNodes((byte*)*GetListRootSlot(self), 0x29);
			AssignLinkedList(self, _Right);
		}
		return self;
	}

	// --- ends of the base-destructor chains: the debug bases hold nothing to release ---

	internal static unsafe void ReleaseListNodeK(std.ListNodeK* self) { }

	internal static unsafe void ReleaseMapNodeE(std.MapNodeE* self) { }

	internal static unsafe void DestroyMapNodeB(std.MapNodeB* self) { }

	internal static unsafe void DestroyMapNodeC(std.MapNodeC* self) { }

	internal static unsafe void DestroyMapNodeD(std.MapNodeD* self) { }

	// --- intrusive smart pointer: reference count at 0xC ---

	internal static unsafe int IncrementAtomicCount(boost.detail.atomic_count* self)
	{
		// Atomically adds one to the int at the start of the count and returns the new value.
		return Interlocked.Increment(ref *(int*)self);
	}

	internal static unsafe void ReleaseSmartPointer(telvato.CXTObjSmartPtr* self)
	{
		// The count is the int at 0xC. When it drops to zero, the whole object is released with
		// FreeHGlobal, and nothing inside it is torn down here.
		if (Interlocked.Decrement(ref *(int*)((byte*)self + 0xC)) == 0)
			delete(self);
	}
}
