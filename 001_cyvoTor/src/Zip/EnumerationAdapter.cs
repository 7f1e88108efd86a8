/*
 * Wraps a delegate that returns a java.util.Enumeration so the result can be walked with foreach.
 * Each GetEnumerator call makes a new wrapper, and the delegate is invoked only on that wrapper's
 * first MoveNext, so every foreach starts a fresh enumeration.
 */
using System;
using System.Collections;

namespace welvaRen.Zip
{
    /// <summary>
    /// Makes a java.util.Enumeration source usable with foreach.
    /// </summary>
    public class EnumerationAdapter : IEnumerable
    {
        private EnumerationMethod m_Method;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="method"></param>
        public EnumerationAdapter(EnumerationMethod method)
        {
            // Rejected here so a null delegate fails at construction, not on first use.
            if (method == null)
                throw new ArgumentException();
            m_Method = method;
        }

        public IEnumerator GetEnumerator()
        {
            return new EnumerationWrapper(m_Method);
        }

        private class EnumerationWrapper : IEnumerator
        {
            private EnumerationMethod m_Method;
            private java.util.Enumeration m_Wrapped;
            private object m_Current;

            public EnumerationWrapper(EnumerationMethod method)
            {
                m_Method = method;
            }

            public object Current
            {
                get { return m_Current; }
            }

            public void Reset()
            {
                // Re-invokes the delegate to get a new source; a null source throws.
                m_Wrapped = m_Method();
                if (m_Wrapped == null)
                    throw new InvalidOperationException();
            }

            public bool MoveNext()
            {
                // The first call fetches the source lazily. Current stays null until an element is
                // read and keeps the last element after the end.
                if (m_Wrapped == null)
                    Reset();
                bool lHasMore = m_Wrapped.hasMoreElements();
                if (lHasMore)
                    m_Current = m_Wrapped.nextElement();
                return lHasMore;
            }
        }
    }
}
