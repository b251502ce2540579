/*
 * Converts between raw native memory layouts and .NET values. It reads rectangle, point and color
 * structs at fixed byte offsets into System.Drawing types, and it moves encoded image bytes
 * between System.Drawing images and a native byte buffer. Images are saved through
 * SaveImageToBuffer, CopyArrayToBuffer and ResizeBuffer, and loaded back through
 * LoadBitmapFromBuffer, CopyBufferToArray and Marshal.Copy. The other helpers work directly on
 * native containers through pointers: a byte buffer with first, last and end pointers, point and
 * int vectors, binary trees and lists whose head node doubles as the end marker, and
 * reference-counted pointers whose count lives in the pointed-to object. Iterator helpers check
 * their container through HasContainer and report misuse via _invalid_parameter_noinfo, and the
 * tree and list helpers expect the matching Init method to have created the head node first.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

internal partial class Module1
{
	/// <summary>
	/// Writes the four edges as 32-bit ints at offsets 0, 4, 8 and 0xC, in left, top, right, bottom
	/// order. GetRectWidth, GetRectHeight and ToRectangle read the same layout back. Returns self
	/// so that calls can be chained.
	/// </summary>
	internal static unsafe telvato.XTRectType* SetRect(telvato.XTRectType* self, int left, int top, int right, int bottom)
	{
		*(int*)self = left;
		*(int*)((byte*)self + 0x4) = top;
		*(int*)((byte*)self + 0x8) = right;
		*(int*)((byte*)self + 0xC) = bottom;
		return self;
	}

	internal static unsafe void ResetRect(telvato.XTRectType* self)
	{

	}

	internal static unsafe uint GetRectWidth(telvato.XTRectType* self)
	{
		// Width is right minus left, taken as unsigned. Left 10 and right 30 give 20, but left 30
		// and right 10 give 4294967276 rather than -20.
		uint num = (uint)((*(int*)((byte*)self + 0x8)) - (*(int*)self));
		return num;
	}

	internal static unsafe uint GetRectHeight(telvato.XTRectType* self)
	{
		// Height is bottom (0xC) minus top (0x4), with the same unsigned wrap as the width when
		// bottom is less than top.
		uint num = (uint)((*(int*)((byte*)self + 0xC)) - (*(int*)((byte*)self + 0x4)));
		return num;
	}

	internal static unsafe void AddRefSmartPointer(telvato.CXTObjSmartPtr* pBaseObj)
	{
		// The reference count sits 0xC bytes into the pointed-to object, so all holders of that
		// object share one count.
		IncrementAtomicCount((boost.detail.atomic_count*)((byte*)pBaseObj + 0xC));
	}

	internal static unsafe System.Drawing.Point ToPoint(telvato.XTPointType* pt)
	{
		System.Drawing.Point point2;
		// A point is two ints, x at offset 0 and y at offset 4, eight bytes in all, which is why
		// GetPointAt steps by 8.
		System.Drawing.Point point = new System.Drawing.Point(*(int*)pt, *(int*)((byte*)pt + 0x4));
		point2 = point;
		return point2;
	}

	internal static unsafe void ClearListWrapper(std.ListWrapper* self)
	{
		// The wrapper's own address is passed as the list, so the list starts at offset 0 of the
		// wrapper.
		DestroyLinkedList((std.LinkedList*)self);
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.ListWrapper* AssignListWrapper(std.ListWrapper* self, std.ListWrapper* other)
	{
		AssignListContents((std.LinkedList*)self, (std.LinkedList*)other);
		return self;
	}

	/// <summary>
	/// Encodes the image in its own RawFormat and copies the bytes into the native buffer. A null
	/// image or a null RawFormat writes nothing. Exceptions from encoding or copying are swallowed,
	/// so a failed save and a successful one look the same to the caller.
	/// </summary>
	internal static unsafe void SaveImageToBuffer(System.Drawing.Image bm, std.ByteBuffer* image)
	{
		System.IO.MemoryStream memSt = null;
		if (bm != null)
		{
			try
			{
				memSt = new System.IO.MemoryStream();

				if (bm.RawFormat != null)
				{
					// Saving with RawFormat keeps the image's existing file format rather than
					// converting it to a fixed one.
					bm.Save(memSt, bm.RawFormat);
					// ToArray returns only the bytes written, not the stream's larger internal
					// capacity, so the buffer receives exactly the encoded length.
					CopyArrayToBuffer(memSt.ToArray(), image);
				}
			}
			catch (System.Exception)
			{
			}
		}
	}

	internal static unsafe System.Drawing.Rectangle ToRectangle(telvato.XTRectType* rect)
	{
		System.Drawing.Rectangle rectangle2;
		System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle();
		// X and Y are the left and top edges; the System.Drawing rectangle stores width and height
		// instead of right and bottom.
		rectangle.X = *(int*)rect;
		rectangle.Y = *(int*)((byte*)rect + 0x4);
		// The unsigned extents are cast back to int, which restores negative sizes: left 30 and
		// right 10 give 4294967276, and the cast turns that into Width -20.
		rectangle.Height = (int)GetRectHeight(rect);
		rectangle.Width = (int)GetRectWidth(rect);
		rectangle2 = rectangle;
		return rectangle2;
	}

	internal static unsafe System.Drawing.Color ToColor(telvato.XTRGBType* color)
	{
		// Bytes 0, 1 and 2 become red, green and blue. This FromArgb overload sets alpha to 255,
		// so the color is opaque.
		System.Drawing.Color color2 = System.Drawing.Color.FromArgb(*(byte*)color, *(((byte*)color) + 0x1), *(((byte*)color) + 0x2));
		return color2;
	}

	/// <summary>
	/// Returns null, not an empty array, when the buffer holds no bytes or the copy throws, so
	/// callers must handle null.
	/// </summary>
	internal static unsafe byte[] CopyBufferToArray(std.ByteBuffer* vData)
	{
		byte[] buffer = null;
		uint num = GetByteBufferSize(vData);
		buffer = null;

		// The size check comes first because GetBufferElement(vData, 0) on an empty buffer would
		// fail its bounds check.
		if (num > 0)
		{
			try
			{
				// The address of element 0 is the start of contiguous storage, so one Marshal.Copy
				// of num bytes moves the whole buffer.
				System.IntPtr source = new System.IntPtr(GetBufferElement(vData, 0));

				buffer = new byte[num];

				System.Runtime.InteropServices.Marshal.Copy(source, buffer, 0, (int)num);
			}
			catch (System.Exception)
			{
				buffer = null;
			}
		}

		byte[] data = buffer;

		return data;
	}

	/// <summary>
	/// A null or empty array leaves the buffer untouched, so its old contents remain; only a
	/// non-empty array replaces them.
	/// </summary>
	internal static unsafe void CopyArrayToBuffer(byte[] data, std.ByteBuffer* vData)
	{
		if (data != null)
		{
			if (data.Length > 0)
			{
				try
				{
					uint num = (uint)data.Length;

					// Resizing to exactly data.Length first guarantees that element 0 exists and
					// that the storage is long enough for the copy below. ReserveBuffer sets the
					// size through ResizeBuffer, filling any added bytes with 0.
					ReserveBuffer(vData, num);

					// The mutable element accessor is needed here because the copy writes into the
					// buffer.
					System.IntPtr destination = new System.IntPtr(GetMutableBufferElement(vData, 0));

					System.Runtime.InteropServices.Marshal.Copy(data, 0, destination, (int)num);
				}
				catch (System.Exception)
				{
				}
			}
		}
	}

	/// <summary>
	/// Returns null for an empty buffer or on any failure. If CopyBufferToArray returns null, the
	/// MemoryStream constructor throws ArgumentNullException and the catch leaves bm null.
	/// </summary>
	internal static unsafe System.Drawing.Bitmap LoadBitmapFromBuffer(std.ByteBuffer* data)
	{
		System.IO.MemoryStream stream;
		System.Drawing.Bitmap bm = null;
		stream = null;
		bm = null;
		if (!IsBufferEmpty(data))
		{
			try
			{
				stream = new System.IO.MemoryStream(CopyBufferToArray(data));

				if (stream != null && stream.Length > 0)
				{
					// The stream is not closed here. A Bitmap built from a stream needs that
					// stream to stay open for the Bitmap's whole lifetime.
					bm = new System.Drawing.Bitmap(stream);
				}
			}
			catch (System.Exception)
			{
			}
		}

		return bm;
	}

	internal static unsafe void ResetTreeWrapper(std.TreeWrapper* self)
	{
		// Uses the same pattern as ClearListWrapper: the wrapper's address is used directly as the
		// tree.
		DestroyTreeMap((std.TreeMap*)self);
	}

	internal static unsafe void ResetTreeHolder(std.TreeHolder* self)
	{
		// The holder keeps its shared pointer 4 bytes in; releasing it drops this holder's one
		// reference.
		ReleaseSharedPtrB((boost.SharedPtrB*)((byte*)self + 0x4));
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.TreeWrapper* AssignTreeWrapper(std.TreeWrapper* self, std.TreeWrapper* other)
	{
		AssignTreeContents((std.TreeMap*)self, (std.TreeMap*)other);
		return self;
	}

	/// <summary>
	/// Copies the bytes of _Right into self, reusing self's storage when it is large enough.
	/// Layout: allocator at 0x8, first at 0xC, last at 0x10 and end of storage at 0x14. Size is
	/// last minus first, and capacity is end minus first.
	/// </summary>
	internal static unsafe std.ByteBuffer* AssignByteBuffer(std.ByteBuffer* self, std.ByteBuffer* _Right)
	{
		byte* ptr;
		std.ByteBuffer* result;
		// Self-assignment does nothing. This matters because the last branch frees self's storage
		// before copying from the source.
		if (self != _Right)
		{
			if (GetByteBufferSize(_Right) == 0)
			{
				// An empty source only erases the elements; the storage is kept for later reuse.
				EraseAllBytes(self);
			}
			else if (GetByteBufferSize(_Right) <= GetByteBufferSize(self))
			{
				// The source fits within self's current size. Its bytes overwrite the front of
				// self and the surplus tail is destroyed: with self at 10 bytes and _Right at 3,
				// bytes 0 to 3 are overwritten, bytes 3 to 10 are destroyed, and last becomes
				// first + 3.
				byte* last = CopyBytes(*(byte**)((byte*)_Right + 0xC), *(byte**)((byte*)_Right + 0x10), *(byte**)((byte*)self + 0xC));
				DestroyByteRange(self, last, *(byte**)((byte*)self + 0x10));
				*(int*)((byte*)self + 0x10) = (*(int*)((byte*)self + 0xC)) + (int)GetByteBufferSize(_Right);
			}
			else if (GetByteBufferSize(_Right) <= GetByteBufferCapacity(self))
			{
				// The source is longer than self but fits the capacity, and ptr marks the point in
				// the source where self's live bytes end. With self size 4, capacity 8 and _Right
				// size 6, source bytes 0 to 4 overwrite existing ones, bytes 4 to 6 are
				// constructed past last, and last becomes first + 6.
				ptr = *(byte**)((byte*)_Right + 0xC) + GetByteBufferSize(self);

				CopyBytes(*(byte**)((byte*)_Right + 0xC), ptr, *(byte**)((byte*)self + 0xC));
				*(byte**)((byte*)self + 0x10) = CopyBytesUninitialized(self, ptr, *(byte**)((byte*)_Right + 0x10), *(byte**)((byte*)self + 0x10));
			}
			else
			{
				// The source exceeds the capacity, so the old storage is destroyed and freed. The
				// stale pointers stay in self until ReserveByteCapacity zeroes them.
				if ((*(int*)((byte*)self + 0xC)) != 0)
				{
					DestroyByteRange(self, *(byte**)((byte*)self + 0xC), *(byte**)((byte*)self + 0x10));
					FreeBytes((std.ByteAllocator*)((byte*)self + 0x8), *(byte**)((byte*)self + 0xC), ((uint)(*(int*)((byte*)self + 0x14))) - (uint)(*(int*)((byte*)self + 0xC)));
				}

				// Allocates exactly the source size, and the uninitialized copy into the fresh
				// storage sets last. The source is non-empty in this branch, so the request is
				// never zero.
				if (ReserveByteCapacity(self, GetByteBufferSize(_Right)))
				{
					*(byte**)((byte*)self + 0x10) = CopyBytesUninitialized(self, *(byte**)((byte*)_Right + 0xC), *(byte**)((byte*)_Right + 0x10), *(byte**)((byte*)self + 0xC));
				}
			}
		}

		result = self;
		return result;
	}

	internal static unsafe std.ByteView* GetBeginByteView(std.ByteBuffer* self, std.ByteView* result)
	{
		// A begin view starts at first (0xC) and an end view at last (0x10). InitByteCursor checks
		// that the address lies inside the buffer.
		InitByteView(result, *(byte**)((byte*)self + 0xC), (std._Container_base_aux*)self);
		std.ByteView* yRef = result;

		return yRef;
	}

	internal static unsafe std.ByteCursor* GetBeginByteCursor(std.ByteBuffer* self, std.ByteCursor* result)
	{
		InitByteCursor(result, *(byte**)((byte*)self + 0xC), (std._Container_base_aux*)self);
		std.ByteCursor* xRef = result;

		return xRef;
	}

	internal static unsafe std.ByteView* GetEndByteView(std.ByteBuffer* self, std.ByteView* result)
	{
		InitByteView(result, *(byte**)((byte*)self + 0x10), (std._Container_base_aux*)self);
		std.ByteView* yRef = result;

		return yRef;
	}

	internal static unsafe std.ByteCursor* GetEndByteCursor(std.ByteBuffer* self, std.ByteCursor* result)
	{
		InitByteCursor(result, *(byte**)((byte*)self + 0x10), (std._Container_base_aux*)self);
		std.ByteCursor* xRef = result;

		return xRef;
	}

	internal static unsafe void ReserveBuffer(std.ByteBuffer* self, uint _Newsize)
	{
		// This sets the size, not only the capacity: ResizeBuffer receives the new size and 0 as
		// the value for any added bytes.
		ResizeBuffer(self, _Newsize, 0);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsBufferEmpty(std.ByteBuffer* self)
	{
		int num;
		// A size of 0 reports empty.
		if (GetByteBufferSize(self) == 0)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}

		return (num != 0);
	}

	internal static unsafe byte* GetBufferElement(std.ByteBuffer* self, uint _Pos)
	{
		// The position must be strictly below the size, so on an empty buffer even position 0 is
		// reported through _invalid_parameter_noinfo.
		if (_Pos >= GetByteBufferSize(self))
		{
			_invalid_parameter_noinfo();
		}

		byte* bPtr = *(byte**)((byte*)self + 0xC) + _Pos;

		return bPtr;
	}

	internal static unsafe uint GetPointCount(std.PointVector* self)
	{
		// The byte span from first (0xC) to last (0x10), shifted right by 3, counts 8-byte points:
		// 24 bytes give 3 points.
		uint num = (uint)(((*(int*)((byte*)self + 0x10)) - (*(int*)((byte*)self + 0xC))) >> 3);

		return num;
	}

	internal static unsafe telvato.XTPointType* GetPointAt(std.PointVector* self, uint _Pos)
	{
		if (_Pos >= GetPointCount(self))
		{
			_invalid_parameter_noinfo();
		}

		// The address is first plus position times 8, so position 2 lands 16 bytes in.
		telvato.XTPointType* ptPt = (telvato.XTPointType*)(*(byte**)((byte*)self + 0xC) + (_Pos * 8));

		return ptPt;
	}

	internal static unsafe void ResetTreeMap(std.TreeMap* self)
	{
		// Frees the nodes under the root first, then restores the empty state that InitTreeMap
		// also sets up: root, leftmost and rightmost all point at the head at 0x18, and the count
		// at 0x1C is 0. The root slot has to be read before it is overwritten.
		CopyTreeNodes(self, *GetTreeRootSlot(self));

		*GetTreeRootSlot(self) = *(std.TreeNodeBase._Node**)((byte*)self + 0x18);

		*(int*)((byte*)self + 0x1C) = 0;

		*GetTreeLeftmostSlot(self) = *(std.TreeNodeBase._Node**)((byte*)self + 0x18);

		*GetTreeRightmostSlot(self) = *(std.TreeNodeBase._Node**)((byte*)self + 0x18);
	}

	/// <summary>
	/// The end iterator is the head at 0x14 itself, and begin is the node in the head's left link.
	/// Iteration then follows left links, as AdvanceMapIterator does.
	/// </summary>
	internal static unsafe std.MapContainer.MapIterator* GetEndMapIterator(std.MapContainer* self, std.MapContainer.MapIterator* result)
	{
		// InitMapIterator reports a null container, and the head pointer at 0x14 must already be
		// in place.
		InitMapIterator(result, *(std.MapNodeBase2._Node**)((byte*)self + 0x14), self);
		std.MapContainer.MapIterator* abRef = result;

		return abRef;
	}

	internal static unsafe std.MapContainer.MapIterator* GetBeginMapIterator(std.MapContainer* self, std.MapContainer.MapIterator* result)
	{
		InitMapIterator(result, *GetMapNodeLeft(*(std.MapNodeBase2._Node**)((byte*)self + 0x14)), self);
		std.MapContainer.MapIterator* abRef = result;

		return abRef;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe boost.SharedPtrA* AssignSharedPtrA(boost.SharedPtrA* self, boost.SharedPtrA* rhs)
	{
		*(int*)self = *(int*)rhs;

		// A null pointer is copied as it is and no count changes. Otherwise the target object's
		// count rises by one, so self and rhs each hold one reference. Pointers are stored as
		// 32-bit ints, matching the 4-byte field spacing used throughout.
		if (*(int*)self != 0)
		{
			AddRefSmartPointer((telvato.CXTObjSmartPtr*)(*(int*)self));
		}

		boost.SharedPtrA* ayRef = self;

		return ayRef;
	}

	internal static unsafe void ReleaseSharedPtrA(boost.SharedPtrA* self)
	{
		// A null holder releases nothing. Otherwise the object goes to ReleaseSmartPointer, which
		// pairs with the reference added by AssignSharedPtrA.
		if (*(int*)self != 0)
		{
			ReleaseSmartPointer((telvato.CXTObjSmartPtr*)(*(int*)self));
		}
	}

	internal static unsafe telvato.CGraphic* GetGraphicObject(boost.SharedPtrA* self)
	{
		// Reinterprets the stored pointer as a CGraphic, with no null check and no change to the
		// count.
		telvato.CGraphic* graphicPtr = (telvato.CGraphic*)(*(int*)self);

		return graphicPtr;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe boost.SharedPtrB* AssignSharedPtrB(boost.SharedPtrB* self, boost.SharedPtrB* rhs)
	{
		*(int*)self = *(int*)rhs;

		// Follows the same copy-then-add-reference pattern as AssignSharedPtrA; the B to G
		// variants differ only in pointer type.
		if (*(int*)self != 0)
		{
			AddRefSmartPointer((telvato.CXTObjSmartPtr*)(*(int*)self));
		}

		boost.SharedPtrB* azRef = self;

		return azRef;
	}

	internal static unsafe void ReleaseSharedPtrB(boost.SharedPtrB* self)
	{
		if (*(int*)self != 0)
		{
			// ResetTreeHolder reaches this method for the pointer stored at offset 4 of a tree
			// holder.
			ReleaseSmartPointer((telvato.CXTObjSmartPtr*)(*(int*)self));
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe boost.SharedPtrD* AssignSharedPtrD(boost.SharedPtrD* self, boost.SharedPtrD* rhs)
	{
		*(int*)self = *(int*)rhs;

		if (*(int*)self != 0)
		{
			AddRefSmartPointer((telvato.CXTObjSmartPtr*)(*(int*)self));
		}

		boost.SharedPtrD* buRef = self;

		return buRef;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe boost.SharedPtrC* AssignSharedPtrC(boost.SharedPtrC* self, boost.SharedPtrC* rhs)
	{
		*(int*)self = *(int*)rhs;

		if (*(int*)self != 0)
		{
			AddRefSmartPointer((telvato.CXTObjSmartPtr*)(*(int*)self));
		}

		boost.SharedPtrC* bbRef = self;

		return bbRef;
	}

	internal static unsafe void ReleaseSharedPtrC(boost.SharedPtrC* self)
	{
		if (*(int*)self != 0)
		{
			ReleaseSmartPointer((telvato.CXTObjSmartPtr*)(*(int*)self));
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe boost.SharedPtrE* AssignSharedPtrE(boost.SharedPtrE* self, boost.SharedPtrE* rhs)
	{
		*(int*)self = *(int*)rhs;

		if (*(int*)self != 0)
		{
			AddRefSmartPointer((telvato.CXTObjSmartPtr*)(*(int*)self));
		}

		boost.SharedPtrE* bwRef = self;

		return bwRef;
	}

	internal static unsafe void ReleaseSharedPtrE(boost.SharedPtrE* self)
	{
		if (*(int*)self != 0)
		{
			ReleaseSmartPointer((telvato.CXTObjSmartPtr*)(*(int*)self));
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe boost.SharedPtrF* AssignSharedPtrF(boost.SharedPtrF* self, boost.SharedPtrF* rhs)
	{
		*(int*)self = *(int*)rhs;

		if (*(int*)self != 0)
		{
			AddRefSmartPointer((telvato.CXTObjSmartPtr*)(*(int*)self));
		}

		boost.SharedPtrF* bxRef = self;

		return bxRef;
	}

	internal static unsafe void ReleaseSharedPtrF(boost.SharedPtrF* self)
	{
		if (*(int*)self != 0)
		{
			ReleaseSmartPointer((telvato.CXTObjSmartPtr*)(*(int*)self));
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe boost.SharedPtrG* AssignSharedPtrG(boost.SharedPtrG* self, boost.SharedPtrG* rhs)
	{
		*(int*)self = *(int*)rhs;

		if (*(int*)self != 0)
		{
			AddRefSmartPointer((telvato.CXTObjSmartPtr*)(*(int*)self));
		}
		boost.SharedPtrG* bzRef = self;

		return bzRef;
	}

	internal static unsafe void ReleaseSharedPtrG(boost.SharedPtrG* self)
	{
		if (*(int*)self != 0)
		{
			ReleaseSmartPointer((telvato.CXTObjSmartPtr*)(*(int*)self));
		}
	}

	internal static unsafe std.Element* GetMapElement(std.MapContainer.MapIterator* self)
	{
		if (!HasContainer((std._Iterator_base_aux*)self))
		{
			_invalid_parameter_noinfo();
		}
		// Dereferencing is refused in two cases: when the iterator has no container, and when its
		// node at offset 4 equals the container's head at 0x14, which is the end position.
		if (*(int*)((byte*)self + 0x4) == *(int*)((byte*)GetContainer((std._Iterator_base_aux*)self) + 0x14))
		{
			_invalid_parameter_noinfo();
		}

		// The element sits 8 bytes into the node, after the left link.
		std.Element* axPtr = GetMapNodeElement(*(std.MapNodeBase2._Node**)((byte*)self + 0x4));

		return axPtr;
	}

	internal static unsafe std.MapContainer.MapIterator* AdvanceMapIterator(std.MapContainer.MapIterator* self)
	{
		if (!HasContainer((std._Iterator_base_aux*)self))
		{
			_invalid_parameter_noinfo();
		}
		// Advancing from end, or advancing an iterator with no container, is reported before the
		// left link is followed.
		if (*(int*)((byte*)self + 0x4) == *(int*)((byte*)GetContainer((std._Iterator_base_aux*)self) + 0x14))
		{
			_invalid_parameter_noinfo();
		}

		*(std.MapNodeBase2._Node**)((byte*)self + 0x4) = *GetMapNodeLeft(*(std.MapNodeBase2._Node**)((byte*)self + 0x4));
		std.MapContainer.MapIterator* abRef = self;

		return abRef;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsMapIteratorNotEqual(std.MapContainer.MapIterator* self, std.MapContainer.MapIterator* _Right)
	{
		int num;
		// This is the negation of IsMapIteratorEqual, so its same-container check also applies to
		// inequality.
		if (!IsMapIteratorEqual(self, _Right))
		{
			num = 1;
		}
		else
		{
			num = 0;
		}

		return (((num != 0)) ? true : false);
	}

	internal static unsafe std.LinkedList.const_iterator* GetBeginListConstIterator(std.LinkedList* self, std.LinkedList.const_iterator* result)
	{
		// Begin is the node held in the head's left slot and end is the head at 0x18. After
		// InitLinkedList both are the head, so an empty list yields begin equal to end.
		InitListConstIterator(result, *GetListLeftmostSlot(self), self);
		std.LinkedList.const_iterator* constIteratorRef = result;

		return constIteratorRef;
	}

	internal static unsafe std.LinkedList.const_iterator* GetEndListConstIterator(std.LinkedList* self, std.LinkedList.const_iterator* result)
	{
		InitListConstIterator(result, *(std.MapNodeBase._Node**)((byte*)self + 0x18), self);
		std.LinkedList.const_iterator* constIteratorRef = result;

		return constIteratorRef;
	}

	internal static unsafe std.Element* GetListConstElement(std.LinkedList.const_iterator* self)
	{
		if (!HasContainer((std._Iterator_base_aux*)self))
		{
			_invalid_parameter_noinfo();
		}
		// The end check compares the node with the list head at 0x18. The element lives 0xC bytes
		// into a list node, past the left and right links at 0 and 8.
		if (*(int*)((byte*)self + 0x4) == *(int*)((byte*)GetContainer((std._Iterator_base_aux*)self) + 0x18))
		{
			_invalid_parameter_noinfo();
		}

		std.Element* axPtr = GetMapNodeElementRef(*(std.MapNodeBase._Node**)((byte*)self + 0x4));
		return axPtr;
	}

	internal static unsafe std.LinkedList.const_iterator* AdvanceListConstIterator(std.LinkedList.const_iterator* self)
	{
		// Moving to the next node is handled entirely by IncrementListConstIterator; this method
		// returns self for chaining.
		IncrementListConstIterator(self);
		std.LinkedList.const_iterator* constIteratorRef = self;

		return constIteratorRef;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsListConstIteratorNotEqual(std.LinkedList.const_iterator* self, std.LinkedList.const_iterator* _Right)
	{
		int num;
		if (!IsListConstIteratorEqual(self, _Right))
		{
			num = 1;
		}
		else
		{
			num = 0;
		}

		return (((num != 0)) ? true : false);
	}

	internal static unsafe std.StringList.const_iterator* GetBeginStringListIterator(std.StringList* self, std.StringList.const_iterator* result)
	{
		// The string list uses the same layout with the head at 0x18: begin is the head's left
		// slot, and end is the head itself.
		InitStringListIterator(result, *GetStringListLeftmostSlot(self), self);
		std.StringList.const_iterator* constIteratorRef = result;

		return constIteratorRef;
	}

	internal static unsafe std.StringList.const_iterator* GetEndStringListIterator(std.StringList* self, std.StringList.const_iterator* result)
	{
		InitStringListIterator(result, *(std.StringList._Node**)((byte*)self + 0x18), self);
		std.StringList.const_iterator* constIteratorRef = result;

		return constIteratorRef;
	}

	internal static unsafe uint* GetStringListElement(std.StringList.const_iterator* self)
	{
		if (!HasContainer((std._Iterator_base_aux*)self))
		{
			_invalid_parameter_noinfo();
		}

		// Dereferencing end is refused by comparing the node with the head at 0x18.
		if (*(int*)((byte*)self + 0x4) == *(int*)((byte*)GetContainer((std._Iterator_base_aux*)self) + 0x18))
		{
			_invalid_parameter_noinfo();
		}

		uint* numPtr = GetStringListNodeValue(*(std.StringList._Node**)((byte*)self + 0x4));

		return numPtr;
	}

	internal static unsafe std.StringList.const_iterator* AdvanceStringListIterator(std.StringList.const_iterator* self)
	{
		IncrementStringListIterator(self);
		std.StringList.const_iterator* constIteratorRef = self;

		return constIteratorRef;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsStringListIteratorNotEqual(std.StringList.const_iterator* self, std.StringList.const_iterator* _Right)
	{
		int num;
		if (!IsStringListIteratorEqual(self, _Right))
		{
			num = 1;
		}
		else
		{
			num = 0;
		}

		return (((num != 0)) ? true : false);
	}

	internal static unsafe std.StringSet.const_iterator* GetBeginStringSetIterator(std.StringSet* self, std.StringSet.const_iterator* result)
	{
		// The string set follows the same begin and end scheme as the lists, with its head also at
		// 0x18.
		InitStringSetIterator(result, *GetStringSetLeftmostSlot(self), self);
		std.StringSet.const_iterator* constIteratorRef = result;

		return constIteratorRef;
	}

	internal static unsafe std.StringSet.const_iterator* GetEndStringSetIterator(std.StringSet* self, std.StringSet.const_iterator* result)
	{
		InitStringSetIterator(result, *(std.StringSet._Node**)((byte*)self + 0x18), self);
		std.StringSet.const_iterator* constIteratorRef = result;

		return constIteratorRef;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsStringSetEmpty(std.StringSet* self)
	{
		int num;
		// A count of 0 reports empty.
		if (GetStringSetCount(self) == 0)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		return (num != 0);
	}

	internal static unsafe std.StringSet.const_iterator* ResetStringSetIterator(std.StringSet.const_iterator* self)
	{
		// ResetListNodeD reaches DestroyIteratorBase through ResetListNodeI and detaches the
		// iterator base first. The node pointer at offset 4 is then cleared, leaving an iterator
		// that refers to nothing.
		ResetListNodeD((std.ListNodeD*)self);
		*(int*)((byte*)self + 0x4) = 0;
		std.StringSet.const_iterator* constIteratorRef = self;

		return constIteratorRef;
	}

	internal static unsafe std.StringSetNode* GetStringSetNode(std.StringSet.const_iterator* self)
	{
		std.StringSetNode* cdPtr = GetStringSetIteratorNode(self);

		return cdPtr;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsStringSetIteratorNotEqual(std.StringSet.const_iterator* self, std.StringSet.const_iterator* _Right)
	{
		int num;
		if (!IsStringSetIteratorEqual(self, _Right))
		{
			num = 1;
		}
		else
		{
			num = 0;
		}

		return (((num != 0)) ? true : false);
	}

	internal static unsafe std.IntVectorIterator* GetBeginIntVectorIterator(std.IntVector* self, std.IntVectorIterator* result)
	{
		// Int vector iterators start at first (0xC) for begin and at last (0x10) for end, and are
		// range-checked by InitIntVectorIterator.
		InitIntVectorIterator(result, *(int**)((byte*)self + 0xC), (std._Container_base_aux*)self);
		std.IntVectorIterator* aiRef = result;

		return aiRef;
	}

	internal static unsafe std.IntVectorIterator* GetEndIntVectorIterator(std.IntVector* self, std.IntVectorIterator* result)
	{
		InitIntVectorIterator(result, *(int**)((byte*)self + 0x10), (std._Container_base_aux*)self);
		std.IntVectorIterator* aiRef = result;

		return aiRef;
	}

	internal static unsafe uint GetIntVectorCount(std.IntVector* self)
	{
		// The byte span divided by 4 counts the ints: 40 bytes give 10.
		uint num = (uint)(((*(int*)(((byte*)self) + 0x10)) - (*(int*)(((byte*)self) + 0xC))) >> 2);

		return num;
	}

	internal static unsafe int* GetIntVectorElement(std.IntVectorIterator* self)
	{
		if (!HasContainer((std._Iterator_base_aux*)self))
		{
			_invalid_parameter_noinfo();
		}
		// Only the upper bound is compared, as unsigned addresses: the pointer must be below the
		// container's last, so the end iterator cannot be dereferenced.
		if ((uint)(*(int*)((byte*)self + 0x4)) >= (uint)(*(int*)((byte*)GetContainer((std._Iterator_base_aux*)self) + 0x10)))
		{
			_invalid_parameter_noinfo();
		}

		int* numPtr2 = *(int**)(((byte*)self) + 0x4);

		return numPtr2;
	}

	internal static unsafe std.IntVectorIterator* AdvanceIntVectorIterator(std.IntVectorIterator* self)
	{
		if (!HasContainer((std._Iterator_base_aux*)self))
		{
			_invalid_parameter_noinfo();
		}

		if ((uint)(*(int*)((byte*)self + 0x4)) >= (uint)(*(int*)((byte*)GetContainer((std._Iterator_base_aux*)self) + 0x10)))
		{
			_invalid_parameter_noinfo();
		}

		*(int*)((byte*)self + 0x4) = (*(int*)(((byte*)self) + 0x4)) + 4;
		std.IntVectorIterator* aiRef = self;

		return aiRef;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsIntVectorIteratorNotEqual(std.IntVectorIterator* self, std.IntVectorIterator* _Right)
	{
		int num;
		if (!IsIntVectorIteratorEqual(self, _Right))
		{
			num = 1;
		}
		else
		{
			num = 0;
		}

		return (((num != 0)) ? true : false);
	}

	/// <summary>
	/// Each release passes the same address on under another type until a Destroy call is reached.
	/// B goes through G, TreeNodeBase and MapNodeD to DestroyMapNodeB. C goes through H,
	/// MapNodeBase and MapNodeA to DestroyMapNodeC. E goes through J and MapNodeC to
	/// DestroyMapNodeD.
	/// </summary>
	internal static unsafe void ReleaseListNodeA(std.ListNodeA* self)
	{
		ReleaseListNodeK((std.ListNodeK*)self);
	}

	internal static unsafe void ReleaseListNodeB(std.ListNodeB* self)
	{
		ReleaseListNodeG((std.ListNodeG*)self);
	}

	internal static unsafe void ReleaseListNodeC(std.ListNodeC* self)
	{
		ReleaseListNodeH((std.ListNodeH*)self);
	}

	internal static unsafe std.ListNodeD* ResetListNodeD(std.ListNodeD* self)
	{
		ResetListNodeI((std.ListNodeI*)self);
		std.ListNodeD* ckRef = self;

		return ckRef;
	}

	internal static unsafe void ReleaseListNodeE(std.ListNodeE* self)
	{
		ReleaseListNodeJ((std.ListNodeJ*)self);
	}

	internal static unsafe void ReleaseListNodeF(std.ListNodeF* self)
	{
		ReleaseMapNodeE((std.MapNodeE*)self);
	}

	internal static unsafe void ReleaseListNodeG(std.ListNodeG* self)
	{
		ReleaseTreeNodeBase((std.TreeNodeBase*)self);
	}

	internal static unsafe void ReleaseListNodeH(std.ListNodeH* self)
	{
		ReleaseMapNodeBase((std.MapNodeBase*)self);
	}

	internal static unsafe std.ListNodeI* ResetListNodeI(std.ListNodeI* self)
	{
		DestroyIteratorBase((std._Iterator_base_aux*)self);
		std.ListNodeI* crRef = self;

		return crRef;
	}

	internal static unsafe void ReleaseListNodeJ(std.ListNodeJ* self)
	{
		ReleaseMapNodeC((std.MapNodeF*)self);
	}

	internal static unsafe void ReleaseTreeNodeBase(std.TreeNodeBase* self)
	{
		ReleaseMapNodeD((std.MapNodeG*)self);
	}

	internal static unsafe void ReleaseMapNodeBase(std.MapNodeBase* self)
	{
		ReleaseMapNodeA((std.MapNodeA*)self);
	}

	internal static unsafe void ReleaseMapNodeC(std.MapNodeF* self)
	{
		DestroyMapNodeD((std.MapNodeD*)self);
	}

	internal static unsafe void ReleaseMapNodeD(std.MapNodeG* self)
	{
		DestroyMapNodeB((std.MapNodeB*)self);
	}

	internal static unsafe void ReleaseMapNodeA(std.MapNodeA* self)
	{
		DestroyMapNodeC((std.MapNodeC*)self);
	}

	internal static unsafe uint GetByteBufferCapacity(std.ByteBuffer* self)
	{
		int num;
		// With no storage the capacity is 0. Otherwise it is end (0x14) minus first: first at 1000
		// and end at 1016 give 16.
		if ((*(int*)((byte*)self + 0xC)) == 0)
		{
			num = 0;
		}
		else
		{
			num = (*(int*)((byte*)self + 0x14)) - (*(int*)((byte*)self + 0xC));
		}
		uint num2 = (uint)num;

		return num2;
	}

	/// <summary>
	/// Zeroes first, last and end before anything else, so any old storage must already have been
	/// freed; AssignByteBuffer frees it before calling. A zero capacity returns false and leaves
	/// the buffer empty. Otherwise exactly _Capacity bytes are allocated, last is set equal to
	/// first because there are no elements yet, and end is set to first + _Capacity.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ReserveByteCapacity(std.ByteBuffer* self, uint _Capacity)
	{
		*(int*)((byte*)self + 0xC) = 0;
		*(int*)((byte*)self + 0x10) = 0;
		*(int*)((byte*)self + 0x14) = 0;
		bool flag2;
		if (_Capacity == 0)
		{
			flag2 = false;
		}
		else
		{
			// A request above GetMaxByteCount goes to ThrowLengthError instead of the allocator.
			if (GetMaxByteCount(self) < _Capacity)
			{
				ThrowLengthError();
			}
			else
			{
				*(byte**)((byte*)self + 0xC) = AllocateBytes((std.ByteAllocator*)((byte*)self + 0x8), _Capacity);

				*(int*)((byte*)self + 0x10) = *(int*)((byte*)self + 0xC);

				*(int*)((byte*)self + 0x14) = (*(int*)((byte*)self + 0xC)) + (int)_Capacity;
			}

			flag2 = true;
		}

		return flag2;
	}

	internal static unsafe void DestroyByteRange(std.ByteBuffer* self, byte* _First, byte* _Last)
	{
		DestroyBytes(_First, _Last, (std.ByteAllocator*)((byte*)self + 0x8));
	}

	internal static unsafe void ClearByteBuffer(std.ByteBuffer* self)
	{
		// Only existing storage is destroyed and freed, and the full capacity (end minus first) is
		// handed back. The three pointers are then zeroed, so the buffer reads as empty with
		// capacity 0.
		if (((*(int*)((byte*)self + 0xC)) != 0) != false)
		{
			DestroyByteRange(self, *(byte**)((byte*)self + 0xC), *(byte**)((byte*)self + 0x10));
			FreeBytes((std.ByteAllocator*)((byte*)self + 0x8), *(byte**)((byte*)self + 0xC), ((uint)(*(int*)((byte*)self + 0x14))) - ((uint)(*(int*)((byte*)self + 0xC))));
		}

		*(int*)((byte*)self + 0xC) = 0;

		*(int*)((byte*)self + 0x10) = 0;

		*(int*)((byte*)self + 0x14) = 0;
	}

	internal static unsafe byte* FillByteRange(std.ByteBuffer* self, byte* _Ptr, uint _Count, byte* _Val)
	{
		UninitializedFillBytes(_Ptr, _Count, _Val, (std.ByteAllocator*)((byte*)self + 0x8));
		// Returns the address just past the filled range: filling 5 bytes from p returns p + 5.
		byte* bPtr = ((byte*)_Ptr) + _Count;

		return bPtr;
	}

	internal static unsafe std.ByteAllocator* CopyByteAllocator(std.ByteAllocator* self)
	{
		// Copying or assigning the allocator returns self unchanged; no allocator state is read.
		return self;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.ByteAllocator* AssignByteAllocator(std.ByteAllocator* self, std.ByteAllocator* other)
	{
		return self;
	}

	internal static unsafe void FreeBytes(std.ByteAllocator* self, byte* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal static unsafe sbyte* GetTreeNodeColor(std.TreeNodeBase._Node* _Pnode)
	{
		// This is the byte at 0x15 of a tree node. InitTreeMap sets it to 1 on the head, and the
		// loops here treat 0 as an ordinary node and any other value as having reached the head.
		return (sbyte*)((byte*)_Pnode + 0x15);
	}

	internal static unsafe uint* GetTreeNodeValue(std.TreeNodeBase._Node* _Pnode)
	{
		// The key is read through the node's holder, and the holder's address is returned as the
		// key pointer.
		uint* numPtr = GetTreeHolderPointer(GetTreeNodeHolder(_Pnode));
		return numPtr;
	}

	internal static unsafe std.TreeNodeBase._Node** GetTreeNodeLeft(std.TreeNodeBase._Node* _Pnode)
	{
		// A tree node's left link is at offset 0; InitTreeMap reuses the head's left link as the
		// leftmost slot.
		return (std.TreeNodeBase._Node**)_Pnode;
	}

	internal static unsafe std.TreeNodeBase._Node** GetTreeNodeRight(std.TreeNodeBase._Node* _Pnode)
	{
		// The right link is at offset 8; on the head it holds the rightmost node.
		return (std.TreeNodeBase._Node**)((byte*)_Pnode + 0x8);
	}

	internal static unsafe std.TreeMap.iterator* GetBeginTreeIterator(std.TreeMap* self, std.TreeMap.iterator* result)
	{
		// Begin is the leftmost node, stored in the head's left slot.
		InitTreeIterator(result, *GetTreeLeftmostSlot(self), self);
		std.TreeMap.iterator* iteratorRef = result;

		return iteratorRef;
	}

	internal static unsafe std.ElementRef* GetTreeElementRef(std.TreeMap* self, std.ElementRef* result)
	{
		AssignElementRef(result, (std.ElementRef*)((byte*)self + 0x14));
		std.ElementRef* cgRef = result;

		return cgRef;
	}

	internal static unsafe std.ElementComparer* GetTreeComparer(std.TreeMap* self, std.ElementComparer* result)
	{
		return result;
	}

	/// <summary>
	/// Copies _Right's nodes under self's head and takes _Right's count. The root slot is
	/// overwritten without freeing what it held, so self is expected to be empty beforehand.
	/// </summary>
	internal static unsafe void AssignTreeMap(std.TreeMap* self, std.TreeMap* _Right)
	{
		*GetTreeRootSlot(self) = CopySubtree(self, *GetTreeRootSlot(_Right), *(std.TreeNodeBase._Node**)((byte*)self + 0x18));

		*(int*)((byte*)self + 0x1C) = (int)GetTreeSize(_Right);

		// A root flagged 0 is a real node, so leftmost and rightmost are found by walking to the
		// minimum and the maximum. Otherwise the copy is empty and both slots point back at the
		// head.
		if ((*GetTreeNodeColor(*GetTreeRootSlot(self))) == 0)
		{
			*GetTreeLeftmostSlot(self) = GetTreeMin(*GetTreeRootSlot(self));
			*GetTreeRightmostSlot(self) = GetTreeMax(*GetTreeRootSlot(self));
		}
		else
		{
			*GetTreeLeftmostSlot(self) = *(std.TreeNodeBase._Node**)((byte*)self + 0x18);
			*GetTreeRightmostSlot(self) = *(std.TreeNodeBase._Node**)((byte*)self + 0x18);
		}
	}

	internal static unsafe void CopyTreeNodes(std.TreeMap* self, std.TreeNodeBase._Node* _Rootnode)
	{
		// Frees a subtree by recursing only into right children and looping down left children.
		// For a root R with left L and right Q: Q's subtree is freed recursively, node moves to L,
		// R is destroyed and deallocated, and _Rootnode becomes L. The loop stops when node
		// reaches the head flag.
		for (std.TreeNodeBase._Node* node = _Rootnode; (*GetTreeNodeColor(node)) == 0; _Rootnode = node)
		{
			CopyTreeNodes(self, *GetTreeNodeRight(node));

			node = *GetTreeNodeLeft(node);

			DestroyTreeNodeValue((std.TreeHead*)((byte*)self + 0xC), _Rootnode);

			DeallocateTreeNode((std.TreeHead*)((byte*)self + 0xC), _Rootnode, 1);
		}
	}

	/// <summary>
	/// The head must be stored at 0x18 before the slot accessors run, because each of them reads
	/// it. Flag 1 marks the head. Root, leftmost and rightmost pointing at it, with a count of 0,
	/// form the empty state that begin, end and the erase loop rely on.
	/// </summary>
	internal static unsafe void InitTreeMap(std.TreeMap* self)
	{
		*(std.TreeNodeBase._Node**)((byte*)self + 0x18) = BuyTreeHeadNode(self);

		*GetTreeNodeColor(*(std.TreeNodeBase._Node**)((byte*)self + 0x18)) = 1;

		*GetTreeRootSlot(self) = *(std.TreeNodeBase._Node**)((byte*)self + 0x18);
		*GetTreeLeftmostSlot(self) = *(std.TreeNodeBase._Node**)((byte*)self + 0x18);

		*GetTreeRightmostSlot(self) = *(std.TreeNodeBase._Node**)((byte*)self + 0x18);
		*(int*)((byte*)self + 0x1C) = 0;
	}

	/// <summary>
	/// The head's left link doubles as the leftmost slot.
	/// </summary>
	internal static unsafe std.TreeNodeBase._Node** GetTreeLeftmostSlot(std.TreeMap* self)
	{
		return GetTreeNodeLeft(*(std.TreeNodeBase._Node**)((byte*)self + 0x18));
	}

	/// <summary>
	/// The head's right link doubles as the rightmost slot.
	/// </summary>
	internal static unsafe std.TreeNodeBase._Node** GetTreeRightmostSlot(std.TreeMap* self)
	{
		return GetTreeNodeRight(*(std.TreeNodeBase._Node**)((byte*)self + 0x18));
	}

	/// <summary>
	/// The head's parent slot doubles as the root slot.
	/// </summary>
	internal static unsafe std.TreeNodeBase._Node** GetTreeRootSlot(std.TreeMap* self)
	{
		return GetTreeNodeParentSlot(*(std.TreeNodeBase._Node**)((byte*)self + 0x18));
	}

	internal static unsafe uint* GetTreeHolderPointer(std.TreeHolder* _Val)
	{
		return (uint*)_Val;
	}

	internal static unsafe std.ElementRef* CopyElementRef(std.ElementRef* self)
	{
		return self;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.ElementRef* AssignElementRef(std.ElementRef* self, std.ElementRef* other)
	{
		return self;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsElementLess(std.ElementComparer* self, uint* _Left, uint* _Right)
	{
		int num;
		// The keys are compared as unsigned values: 3 against 5 gives true, while 5 against 5
		// gives false, so equal keys are not less in either order.
		if (((*_Left) < (*_Right)))
		{
			num = 1;
		}
		else
		{
			num = 0;
		}

		return (((num != 0)) ? true : false);
	}

	internal static unsafe std.MapNodeBase2._Node** GetMapNodeLeft(std.MapNodeBase2._Node* _Pnode)
	{
		// A node's left link sits at offset 0, which AdvanceMapIterator follows to reach the next
		// node.
		return (std.MapNodeBase2._Node**) _Pnode;
	}

	internal static unsafe std.Element* GetMapNodeElement(std.MapNodeBase2._Node* _Pnode)
	{
		return (std.Element*)((byte*)_Pnode + 0x8);
	}

	internal static unsafe std.ElementHolder* CopyElementHolder(std.ElementHolder* self)
	{
		return self;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.ElementHolder* AssignElementHolder(std.ElementHolder* self, std.ElementHolder* other)
	{
		return self;
	}

	internal static unsafe std.ByteView* InitByteView(std.ByteView* self, byte* _Ptr, std._Container_base_aux* _Pvector)
	{
		// A view is set up exactly as a cursor at the same address.
		InitByteCursor((std.ByteCursor*)self, _Ptr, _Pvector);
		std.ByteView* yRef = self;

		return yRef;
	}

	internal static unsafe std.ByteCursor* InitByteCursor(std.ByteCursor* self, byte* _Ptr, std._Container_base_aux* _Pvector)
	{
		InitByteCursorBase((std.ByteCursorBase*)self);

		// Refuses a null container, and also any address outside first to last, with last allowed
		// so that end can be formed. With first at 1000 and last at 1010, 1010 is accepted and
		// 1011 is reported.
		if ((((_Pvector == null) || ((uint)(*(int*)((byte*)_Pvector + 0xC))) > ((uint)_Ptr)) != false) || (((uint)_Ptr) > (uint)(*(int*)((byte*)_Pvector + 0x10))))
		{
			_invalid_parameter_noinfo();
		}

		AdoptContainer((std._Iterator_base_aux*)self, _Pvector);
		*(int*)((byte*)self + 0x4) = (int)_Ptr;
		std.ByteCursor* xRef = self;

		return xRef;
	}

	internal static unsafe std.MapContainer.MapIterator* InitMapIterator(std.MapContainer.MapIterator* self, std.MapNodeBase2._Node* _Pnode, std.MapContainer* _Plist)
	{
		// The node is stored before the container check, and the container is attached last.
		InitMapIteratorBase((std.MapIteratorBase*)self);

		*(int*)((byte*)self + 0x4) = (int)_Pnode;

		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}

		AdoptContainer((std._Iterator_base_aux*)self, (std._Container_base_aux*)_Plist);
		return self;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsMapIteratorEqual(std.MapContainer.MapIterator* self, std.MapContainer.MapIterator* _Right)
	{
		int num;
		// Both iterators must belong to compatible containers before their node addresses at
		// offset 4 are compared.
		if (!((HasContainer((std._Iterator_base_aux*)self) != false) && (IsCompatibleIterator((std._Iterator_base_aux*)self, (std._Iterator_base_aux*)_Right) != false)))
		{
			_invalid_parameter_noinfo();
		}
		if ((*((int*)((byte*)self + 0x4))) == (*(int*)((byte*)_Right + 0x4)))
		{
			num = 1;
		}
		else
		{
			num = 0;
		}

		return (num != 0);
	}

	internal static unsafe sbyte* GetMapNodeColor(std.MapNodeBase._Node* _Pnode)
	{
		// For these nodes the head flag sits at 0x29, playing the role that 0x15 plays for tree
		// nodes.
		return (sbyte*)((byte*)_Pnode + 0x29);
	}

	internal static unsafe std.Element* GetMapNodeValue(std.MapNodeBase._Node* _Pnode)
	{
		// CopyElement returns its argument, so this gives the element's address inside the node,
		// not a copy.
		std.Element* axPtr = CopyElement(GetMapNodeElementRef(_Pnode));
		return axPtr;
	}

	internal static unsafe std.MapNodeBase._Node** GetMapNodeLeftSlot(std.MapNodeBase._Node* _Pnode)
	{
		return (std.MapNodeBase._Node**)_Pnode;
	}

	internal static unsafe std.MapNodeBase._Node** GetMapNodeRightSlot(std.MapNodeBase._Node* _Pnode)
	{
		return (std.MapNodeBase._Node**)((byte*)_Pnode + 0x8);
	}

	internal static unsafe std.Element* GetMapNodeElementRef(std.MapNodeBase._Node* _Pnode)
	{
		return (std.Element*)((byte*)_Pnode + 0xC);
	}

	internal static unsafe std.LinkedList.iterator* GetBeginListIterator(std.LinkedList* self, std.LinkedList.iterator* result)
	{
		// Begin is the leftmost node, taken from the head's left slot.
		InitListIterator(result, *GetListLeftmostSlot(self), self);
		std.LinkedList.iterator* iteratorRef = result;

		return iteratorRef;
	}

	internal static unsafe std.ElementHolder* GetListElementHolder(std.LinkedList* self, std.ElementHolder* result)
	{
		AssignElementHolder(result, (std.ElementHolder*)((byte*)self + 0x14));
		std.ElementHolder* ciRef = result;

		return ciRef;
	}

	internal static unsafe std.ListComparer* GetListComparer(std.LinkedList* self, std.ListComparer* result)
	{
		return result;
	}

	/// <summary>
	/// Mirrors AssignTreeMap for list nodes: it copies under self's head at 0x18, takes _Right's
	/// count into 0x1C, and sets leftmost and rightmost by the head flag at 0x29.
	/// </summary>
	internal static unsafe void AssignLinkedList(std.LinkedList* self, std.LinkedList* _Right)
	{
		*GetListRootSlot(self) = CopyListSubtree(self, *GetListRootSlot(_Right), *(std.MapNodeBase._Node**)((byte*)self + 0x18));
		*(int*)((byte*)self + 0x1C) = (int)GetListSize(_Right);

		if ((*GetMapNodeColor(*GetListRootSlot(self))) == 0)
		{
			*GetListLeftmostSlot(self) = GetListMin(*GetListRootSlot(self));
			*GetListRightmostSlot(self) = GetListMax(*GetListRootSlot(self));
		}
		else
		{
			*GetListLeftmostSlot(self) = *(std.MapNodeBase._Node**)((byte*)self + 0x18);
			*GetListRightmostSlot(self) = *(std.MapNodeBase._Node**)((byte*)self + 0x18);
		}
	}

	/// <summary>
	/// Mirrors InitTreeMap: the head is stored and flagged 1 first, then root, leftmost and
	/// rightmost point at it and the count becomes 0.
	/// </summary>
	internal static unsafe void InitLinkedList(std.LinkedList* self)
	{
		*(std.MapNodeBase._Node**)((byte*)self + 0x18) = BuyListHeadNode(self);

		*GetMapNodeColor(*(std.MapNodeBase._Node**)((byte*)self + 0x18)) = 1;

		*GetListRootSlot(self) = *(std.MapNodeBase._Node**)((byte*)self + 0x18);

		*GetListLeftmostSlot(self) = *(std.MapNodeBase._Node**)((byte*)self + 0x18);

		*GetListRightmostSlot(self) = *(std.MapNodeBase._Node**)((byte*)self + 0x18);

		*(int*)((byte*)self + 0x1C) = 0;
	}

	internal static unsafe std.MapNodeBase._Node** GetListLeftmostSlot(std.LinkedList* self)
	{
		return GetMapNodeLeftSlot(*(std.MapNodeBase._Node**)((byte*)self + 0x18));
	}

	internal static unsafe std.MapNodeBase._Node** GetListRootSlot(std.LinkedList* self)
	{
		// The root is kept in the head's parent slot.
		return GetListNodeParentSlot(*(std.MapNodeBase._Node**)((byte*)self + 0x18));
	}

	internal static unsafe std.Element* CopyElement(std.Element* _Val)
	{
		// Returns the same pointer, with no copy made.
		return _Val;
	}
}
