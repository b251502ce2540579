using System;
using System.Collections;


    /*
       The IterIsolate and IterReverse classes are used to build enumerators over
       collection classes that change while being enumerated. The IterIsolate copies
       the elements and iterates over the copy, since the collection could changed while
       being iterated. The IterReverse is a subclass of IterIsolate that iterates backwards.

       You use IterIsolate by creating an instance and passing it an enumerable to its
       constructor. The resulting IterIsolate object can be used as it were a colleciton
       itself. Usually its for foreach.

       Although it would seem a better approach to override the foreach enumerator, that approach
       is ungainly, since it is done typing, not instance-wide. If one method does something
       and and uses foreach over a set that is interdigitated with some other method adding
       to the set, and the second method uses IterIsolate, strange behaviors can occur in the 
       first method.

       To make this code more understandable, the most important things to know are as follows:

       IterIsolate is a class, containing an object that is enumerable.
       IterIsolate is itself enumerable.

       What the enumerator contains is a copy of the contained objects.

       Therefore, once you have created an instance of IterIsolate containing some enumerable
       object, manipulations of that object have no effect upon the copy of the objects contained
       by the IterIsolate.

       One other important thing this code does is it shortcuts to enumerating on the original
       copy, if the object passed to the IterIsolate is an IterIsolate itself.

       This means:

       IterIsolate iter1 = new IterIsolate(bytes);
       IterIsolate iter2 = new IterIsolate(iter1);

       causes iter2 to contain a copy of the same array as iter1.

    */

namespace BinaryEditor
{

    public class IterIsolate : IEnumerable
    {
	
        protected IEnumerable enumerable;

        public IterIsolate(IEnumerable enumerable)
        {
            this.enumerable = enumerable;
        }

        public IEnumerator GetEnumerator()
        {
            // The snapshot is taken each time GetEnumerator is called, not when the IterIsolate is
            // constructed.
            return new IterIsolateEnumerator(enumerable.GetEnumerator());
        }

        internal class IterIsolateEnumerator : IEnumerator
        {
	
            internal IterIsolateEnumerator(IEnumerator enumerator)
            {
                // When the wrapped enumerable is itself an IterIsolate, this enumerator shares the
                // same ArrayList instead of copying it again.
                if(enumerator is IterIsolateEnumerator)
                {
                    items = ((IterIsolateEnumerator)enumerator).items; // this makes IterIsolate(IterIsolate(enumerator))
                        // work correctly
                }
                else
                {
                    items = new ArrayList();
                    while(enumerator.MoveNext())
                    {
                        items.Add(enumerator.Current);
                    }
                    // The source enumerator is released once all items have been copied.
                    if(enumerator is IDisposable)
                    {
                        ((IDisposable)enumerator).Dispose();
                    }
                }
                currentItem = -1;
            }

            public void Reset()
            {
                currentItem = -1;
            }

            public bool MoveNext()
            {
                currentItem ++;
                if(currentItem == items.Count)
                {
                    return false;
                }
                return true;
            }
		
            public object Current
            {
                get
                {
                    return  items[currentItem];
                }
            }
		
            protected ArrayList items;
            protected int currentItem;
        }


    }


    /// <summary>
    /// Listing IEnumerable again makes interface calls bind to the new GetEnumerator, so foreach
    /// reverses even through an IEnumerable reference.
    /// </summary>
    public  class IterReverse : IterIsolate, IEnumerable
    {
        public IterReverse(IEnumerable enumerable) : base(enumerable)
        {
        }

        public new IEnumerator GetEnumerator()
        {
            return new IterReverseEnumerator(enumerable.GetEnumerator());
        }


        /// <summary>
        /// IEnumerator is listed again for the same reason, so MoveNext and Reset map to the
        /// reverse versions. Current is inherited.
        /// </summary>
        internal class IterReverseEnumerator : IterIsolateEnumerator, IEnumerator
        {
            internal IterReverseEnumerator(IEnumerator enumerator) : base(enumerator)
            {
                currentItem = items.Count;	// past end
            }

            public new void Reset()
            {
                currentItem = items.Count;
            }

            public new bool MoveNext()
            {
                // Decrements first, so starting at Count the first item returned is the last one,
                // at Count - 1.
                currentItem--;
                if(currentItem < 0 )
                {
                    return false;
                }
                return true;
            }

        }

    }

}
