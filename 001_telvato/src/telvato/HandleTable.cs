using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace telvato
{
	/// <summary>Stands in for native addresses: a pointer to a native type is a small number naming a managed object.</summary>
	public static unsafe class HandleTable
	{
		private static readonly List<object> s_objects = new List<object> { null };

		private static readonly Dictionary<object, int> s_handles = new Dictionary<object, int>(new RefComparer());

		private static readonly Stack<int> s_free = new Stack<int>();

		public static void* Add(object target)
		{
			if (target == null)
			{
				return null;
			}
			lock (s_objects)
			{
				if (!s_handles.TryGetValue(target, out var handle))
				{
					if (s_free.Count > 0)
					{
						handle = s_free.Pop();
						s_objects[handle] = target;
					}
					else
					{
						handle = s_objects.Count;
						s_objects.Add(target);
					}
					s_handles[target] = handle;
				}
				return (void*)handle;
			}
		}

		public static object Get(void* handle)
		{
			int num = (int)handle;
			lock (s_objects)
			{
				return (num > 0 && num < s_objects.Count) ? s_objects[num] : null;
			}
		}

		public static void Remove(void* handle)
		{
			int num = (int)handle;
			lock (s_objects)
			{
				if (num > 0 && num < s_objects.Count && s_objects[num] != null)
				{
					s_handles.Remove(s_objects[num]);
					s_objects[num] = null;
					s_free.Push(num);
				}
			}
		}

		private sealed class RefComparer : IEqualityComparer<object>
		{
			public new bool Equals(object x, object y)
			{
				return x == y;
			}

			public int GetHashCode(object obj)
			{
				return RuntimeHelpers.GetHashCode(obj);
			}
		}
	}
}
