/*
 * Walks an exception and then each of its inner exceptions in turn, outermost first.
 */
using System;
using System.Collections.Generic;

namespace ObteNo
{
    public static class Extensions
    {
        public static IEnumerable<Exception> FlattenHierarchy(this Exception ex)
        {
            // Because the method is an iterator, this null check runs on first enumeration, not
            // when the method is called.
            if (ex == null)
            {
                throw new ArgumentNullException("ex");
            }
            var innerException = ex;
            do
            {
                yield return innerException;
                innerException = innerException.InnerException;
            } while (innerException != null);
        }
    }
}
