// The boost smart pointers that Page.aspx.cs reaches through pointers: each holds one pointer at offset 0.
namespace boost
{
	internal struct SharedPtrA { }
	internal struct SharedPtrB { }
	internal struct SharedPtrC { }
	internal struct SharedPtrD { }
	internal struct SharedPtrE { }
	internal struct SharedPtrF { }
	internal struct SharedPtrG { }

	namespace detail
	{
		internal struct atomic_count { }
	}
}
