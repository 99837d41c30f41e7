using System;
using System.Collections.Generic;
using System.Linq;

public static class EnumerableExtensions
{
    /// <summary>
    /// Projects each element and keeps the results that are not null (destroyed objects count as null).
    /// </summary>
    public static TResult[] SelectNonNull<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector)
    {
        return source.Select(selector).Where(r => r is UnityEngine.Object ? (UnityEngine.Object)(object)r : r != null).ToArray();
    }
}
