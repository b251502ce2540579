/*
 * Maps managed objects to small integers cast to pointers, so pointer-typed code can name them. An
 * object keeps the same handle until it is removed, freed handles are reused, and every access
 * takes a lock on the object list.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace telvato
{
	/// <summary>Stands in for native addresses: a pointer to a native type is a small number naming a managed object.</summary>
	public static unsafe class HandleTable
	{
		/// <summary>
		/// Slot 0 holds null, so a handle of 0 is the null pointer and never names an object.
		/// </summary>
		private static readonly List<object> m_objects = new List<object> { null };

		/// <summary>
		/// Compares by identity, so two objects that are Equals still get separate handles.
		/// </summary>
		private static readonly Dictionary<object, int> m_handles = new Dictionary<object, int>(new RefComparer());

		private static readonly Stack<int> m_free = new Stack<int>();

		public static void* Add(object target)
		{
			if (target == null)
			{
				return null;
			}
			lock (m_objects)
			{
				int handle;
				if (!m_handles.TryGetValue(target, out handle))
				{
					if (m_free.Count > 0)
					{
						// The most recently freed slot is reused first: after removing 3 and then
						// 5, the next Add returns 5.
						handle = m_free.Pop();
						m_objects[handle] = target;
					}
					else
					{
						handle = m_objects.Count;
						m_objects.Add(target);
					}
					m_handles[target] = handle;
				}
				return (void*)handle;
			}
		}

		public static object Get(void* handle)
		{
			int num = (int)handle;
			lock (m_objects)
			{
				return (num > 0 && num < m_objects.Count) ? m_objects[num] : null;
			}
		}

		public static void Remove(void* handle)
		{
			int num = (int)handle;
			lock (m_objects)
			{
				if (num > 0 && num < m_objects.Count && m_objects[num] != null)
				{
					m_handles.Remove(m_objects[num]);
					m_objects[num] = null;
					m_free.Push(num);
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
