#nullable enable
#pragma warning disable CS1591
#pragma warning disable RS0016
#pragma warning disable CS1570
#pragma warning disable CS1591
#pragma warning disable CS0162
#pragma warning disable CS0219
#pragma warning disable CS8629
#pragma warning disable CS8631
#pragma warning disable CS8670
#pragma warning disable CS9264
#pragma warning disable CS9074
#pragma warning disable CS8602
#pragma warning disable CS8604
#pragma warning disable CS8619
#pragma warning disable CS8620

using System;
using System.Collections;
using System.Collections.Generic;
using ZLinq;
using Linq = ZLinq.Linq;

/// <summary>
/// Lives in the global namespace and is internal, so its methods apply to any IEnumerable&lt;T&gt;
/// in this assembly without a using directive and route the familiar LINQ names into ZLinq. Every
/// overload has the same shape: reject a null source with ArgumentNullException, wrap it with
/// AsValueEnumerable, and forward to the matching ValueEnumerableExtensions overload. Only source
/// is checked here. Selectors, predicates, comparers and second sequences go through untouched, so
/// what happens when they are null is decided by ZLinq. A file that also imports System.Linq at the
/// same level can see two candidates with identical signatures and get an ambiguous call. When
/// adding an overload, keep the exact parameter list of the method it forwards to, or the call may
/// bind to a different ZLinq overload.
/// </summary>
internal static class ZLinqDropInExtensions {

        /// <summary>Applies an accumulator function over a sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> to aggregate over.</param>
        /// <param name="func">An accumulator function to be invoked on each element.</param>
        /// <returns>The final accumulator value.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="func"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException"><paramref name="source"/> contains no elements.</exception>
        public static TSource Aggregate<TSource>(this IEnumerable<TSource> source, Func<TSource, TSource, TSource> func)
        {
            // With no seed, the first element becomes the starting accumulator, so func runs one
            // time fewer than there are elements. For 1, 2, 3 and (a, b) => a + b the result is (1
            // + 2) + 3 = 6. A one-element source yields that element and never calls func. The
            // null check on source runs before anything is enumerated.
            return ValueEnumerableExtensions.Aggregate((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), func);
        }

        /// <summary>Applies an accumulator function over a sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TAccumulate">The type of the accumulator value.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> to aggregate over.</param>
        /// <param name="seed">The initial accumulator value.</param>
        /// <param name="func">An accumulator function to be invoked on each element.</param>
        /// <returns>The final accumulator value.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="func"/> is null.</exception>
        public static TAccumulate Aggregate<TSource, TAccumulate>(this IEnumerable<TSource> source, TAccumulate seed, Func<TAccumulate, TSource, TAccumulate> func)
        {
            // The seed is the starting accumulator, so an empty source returns seed unchanged
            // instead of throwing. For seed 10 over 1, 2 with (acc, x) => acc + x the result is
            // 13. If seed is a mutable reference object, func can change it, and the caller sees
            // that object after the call.
            return ValueEnumerableExtensions.Aggregate((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), seed, func);
        }

        /// <summary>Applies an accumulator function over a sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TAccumulate">The type of the accumulator value.</typeparam>
        /// <typeparam name="TResult">The type of the resulting value.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> to aggregate over.</param>
        /// <param name="seed">The initial accumulator value.</param>
        /// <param name="func">An accumulator function to be invoked on each element.</param>
        /// <param name="resultSelector">A function to transform the final accumulator value into the result value.</param>
        /// <returns>The transformed final accumulator value.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="func"/> or <paramref name="resultSelector"/> is null.</exception>
        public static TResult Aggregate<TSource, TAccumulate, TResult>(this IEnumerable<TSource> source, TAccumulate seed, Func<TAccumulate, TSource, TAccumulate> func, Func<TAccumulate, TResult> resultSelector)
        {
            // resultSelector runs exactly once, on the final accumulator. With seed 0, summing 2,
            // 4, 6 and resultSelector acc => acc / 3, the result is 4. For an empty source it
            // receives the seed itself. Only source is null-checked here; the two delegates are
            // passed on as given.
            return ValueEnumerableExtensions.Aggregate((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), seed, func, resultSelector);
        }

        /// <summary>Creates an enumerable where the first element is the group key and the second element is the result of aggregation of the group's elements, using the specified seed value.</summary>
        /// <typeparam name="TSource">The type of elements in the source sequence.</typeparam>
        /// <typeparam name="TKey">The type of the group keys.</typeparam>
        /// <typeparam name="TAccumulate">The result type of the aggregation.</typeparam>
        /// <param name="source">The sequence to evaluate.</param>
        /// <param name="keySelector">Key selector of each element.</param>
        /// <param name="seed">Seed of aggregation.</param>
        /// <param name="func">Aggregation operation.</param>
        public static ValueEnumerable<Linq.AggregateBy<Linq.FromEnumerable<TSource>, TSource, TKey, TAccumulate>, KeyValuePair<TKey, TAccumulate>> AggregateBy<TSource, TKey, TAccumulate>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, TAccumulate seed, Func<TAccumulate, TSource, TAccumulate> func)
        {
            // Each distinct key starts from the same seed value. Counting words by first letter
            // with seed 0 and (acc, _) => acc + 1 over "ant", "bee", "ape" gives (a, 2) and (b,
            // 1). A mutable reference seed would be shared by every key, so use the seedSelector
            // overload for per-key objects.
            return ValueEnumerableExtensions.AggregateBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, seed, func);
        }

        /// <summary>Creates an enumerable where the first element is the group key and the second element is the result of aggregation of the group's elements, using the specified seed value.</summary>
        /// <typeparam name="TSource">The type of elements in the source sequence.</typeparam>
        /// <typeparam name="TKey">The type of the group keys.</typeparam>
        /// <typeparam name="TAccumulate">The result type of the aggregation.</typeparam>
        /// <param name="source">The sequence to evaluate.</param>
        /// <param name="keySelector">Key selector of each element.</param>
        /// <param name="seed">Seed of aggregation.</param>
        /// <param name="func">Aggregation operation.</param>
        /// <param name="keyComparer">Equality comparer instance of key's hash table.</param>
        public static ValueEnumerable<Linq.AggregateBy<Linq.FromEnumerable<TSource>, TSource, TKey, TAccumulate>, KeyValuePair<TKey, TAccumulate>> AggregateBy<TSource, TKey, TAccumulate>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, TAccumulate seed, Func<TAccumulate, TSource, TAccumulate> func, IEqualityComparer<TKey>? keyComparer)
        {
            // Same as the overload without a comparer, but keys are grouped with keyComparer. The
            // parameter is nullable and is passed on unchanged. A case-insensitive string comparer
            // folds "A" and "a" into one key, so their elements accumulate together.
            return ValueEnumerableExtensions.AggregateBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, seed, func, keyComparer);
        }

        /// <summary>Creates an enumerable where the first element is the group key and the second element is the result of aggregation of the group's elements, using the specified seed value.</summary>
        /// <typeparam name="TSource">The type of elements in the source sequence.</typeparam>
        /// <typeparam name="TKey">The type of the group keys.</typeparam>
        /// <typeparam name="TAccumulate">The result type of the aggregation.</typeparam>
        /// <param name="source">The sequence to evaluate.</param>
        /// <param name="keySelector">Key selector of each element.</param>
        /// <param name="seedSelector">Getter of initial element for aggregation.</param>
        /// <param name="func">Aggregation operation.</param>
        public static ValueEnumerable<Linq.AggregateBy2<Linq.FromEnumerable<TSource>, TSource, TKey, TAccumulate>, KeyValuePair<TKey, TAccumulate>> AggregateBy<TSource, TKey, TAccumulate>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, Func<TKey, TAccumulate> seedSelector, Func<TAccumulate, TSource, TAccumulate> func)
        {
            // seedSelector is called once per distinct key, with that key, to build its starting
            // accumulator. This is the overload to use when each key needs its own fresh mutable
            // seed, for example a new list. Otherwise one shared object would collect elements
            // from every key.
            return ValueEnumerableExtensions.AggregateBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, seedSelector, func);
        }

        /// <summary>Creates an enumerable where the first element is the group key and the second element is the result of aggregation of the group's elements, using the specified seed value.</summary>
        /// <typeparam name="TSource">The type of elements in the source sequence.</typeparam>
        /// <typeparam name="TKey">The type of the group keys.</typeparam>
        /// <typeparam name="TAccumulate">The result type of the aggregation.</typeparam>
        /// <param name="source">The sequence to evaluate.</param>
        /// <param name="keySelector">Key selector of each element.</param>
        /// <param name="seedSelector">Getter of initial element for aggregation.</param>
        /// <param name="func">Aggregation operation.</param>
        /// <param name="keyComparer">Equality comparer instance of key's hash table.</param>
        public static ValueEnumerable<Linq.AggregateBy2<Linq.FromEnumerable<TSource>, TSource, TKey, TAccumulate>, KeyValuePair<TKey, TAccumulate>> AggregateBy<TSource, TKey, TAccumulate>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, Func<TKey, TAccumulate> seedSelector, Func<TAccumulate, TSource, TAccumulate> func, IEqualityComparer<TKey>? keyComparer)
        {
            // Combines the per-key seedSelector with a custom key comparer. The comparer decides
            // which elements share one accumulator, and seedSelector then receives whichever key
            // value represents that group. Both delegates and the nullable comparer are passed on
            // without a null check here.
            return ValueEnumerableExtensions.AggregateBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, seedSelector, func, keyComparer);
        }

        /// <summary>Determines whether all elements of a sequence satisfy a condition.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements to test for a condition.</param>
        /// <param name="predicate">A function to test each element for a condition.</param>
        /// <returns>true if every element of the source sequence passes the test in the specified predicate, or if the sequence is empty; otherwise, false.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="predicate"/> is null.</exception>
        public static bool All<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            // An empty source gives true, because no element fails the predicate. A caller that
            // needs "non-empty and all match" has to test Any separately. Only source is checked
            // here; a null predicate is left for ZLinq to reject.
            return ValueEnumerableExtensions.All((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), predicate);
        }

        /// <summary>Determines whether a sequence contains any elements.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The <see cref="System.Collections.Generic.IEnumerable{T}"/> to check for emptiness.</param>
        /// <returns>true if the source sequence contains any elements; otherwise, false.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public static bool Any<TSource>(this IEnumerable<TSource> source)
        {
            // Answers emptiness. For a collection whose count is known, this lets callers avoid a
            // full Count() scan, which would read every element of a plain sequence. A null source
            // throws here rather than returning false.
            return ValueEnumerableExtensions.Any((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Determines whether any element of a sequence satisfies a condition.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements to test for a condition.</param>
        /// <param name="predicate">A function to test each element for a condition.</param>
        /// <returns>true if any elements in the source sequence pass the test in the specified predicate; otherwise, false.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="predicate"/> is null.</exception>
        public static bool Any<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            // Becomes true at the first matching element, so a predicate with side effects may run
            // on only part of the source. For 1, 5, 9 with x => x > 3 the result is true once 5 is
            // tested.
            return ValueEnumerableExtensions.Any((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), predicate);
        }

        /// <summary>Appends a value to the end of the sequence.</summary>
        /// <param name="source">A sequence of values.</param>
        /// <param name="element">The value to append to <paramref name="source"/>.</param>
        /// <returns>A new sequence that ends with <paramref name="element"/>.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public static ValueEnumerable<Linq.Append<Linq.FromEnumerable<TSource>, TSource>, TSource> Append<TSource>(this IEnumerable<TSource> source, TSource element)
        {
            // Returns a new ZLinq pipeline and leaves source unmodified. For 1, 2 with element 3
            // the pipeline yields 1, 2, 3. The null check on source fires at this call even if the
            // result is never enumerated.
            return ValueEnumerableExtensions.Append((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), element);
        }

        /// <summary>Computes the average of a sequence of <typeparamref name="TSource"/> values.</summary>
        /// <param name="source">A sequence of <typeparamref name="TSource"/> values to calculate the average of.</param>
        /// <returns>The average of the sequence of values.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException"><paramref name="source"/> contains no elements.</exception>
        /// <exception cref="System.OverflowException">The sum of the elements in <paramref name="source"/> is larger than <see cref="System.Int64"/>.</exception>
        public static float Average(this IEnumerable<float> source)
        {
            // Averages floats and returns a float. For 1f, 2f, 4f the result is 7 / 3, about
            // 2.333f. An empty sequence throws instead of returning 0, so guard with Any when an
            // empty input is possible.
            return ValueEnumerableExtensions.Average((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Computes the average of a sequence of <typeparamref name="TSource"/> values.</summary>
        /// <param name="source">A sequence of nullable <typeparamref name="TSource"/> values to calculate the average of.</param>
        /// <returns>The average of the sequence of values, or null if the source sequence is empty or contains only values that are null.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.OverflowException">The sum of the elements in <paramref name="source"/> is larger than <see cref="System.Int64"/>.</exception>
        public static float? Average(this IEnumerable<float?> source)
        {
            // Null entries are skipped, so they affect neither the sum nor the divisor. For 2,
            // null, 4 the result is 3, not 2. The result is null rather than an exception when
            // nothing non-null remains, which includes an empty source.
            return ValueEnumerableExtensions.Average((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Computes the average of a sequence of <typeparamref name="TSource"/> values.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence of values that are used to calculate an average.</param>
        /// <param name="selector">A transform function to apply to each element.</param>
        /// <returns>The average of the sequence of values.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="selector"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException"><paramref name="source"/> contains no elements.</exception>
        /// <exception cref="System.OverflowException">The sum of the projected values in <paramref name="source"/> is larger than <see cref="System.Int64"/>.</exception>
        public static float Average<TSource>(this IEnumerable<TSource> source, Func<TSource, float> selector)
        {
            // selector maps each element to a float and the mean of those values is returned. For
            // items with scores 1, 2 and 6 the result is 3f. An empty source throws
            // InvalidOperationException, as the plain float overload does.
            return ValueEnumerableExtensions.Average((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), selector);
        }

        /// <summary>Computes the average of a sequence of <typeparamref name="TSource"/> values.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence of <typeparamref name="TSource"/> values to calculate the average of.</param>
        /// <param name="selector">A projection function to apply to each element.</param>
        /// <returns>The average of the sequence of values.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="selector"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException"><paramref name="source"/> contains no elements</exception>
        /// <exception cref="System.OverflowException"><paramref name="source"/> contains too large a number of elements.</exception>
        public static float? Average<TSource>(this IEnumerable<TSource> source, Func<TSource, float?> selector)
        {
            // Projections that return null are left out of both the total and the count. Projected
            // values 4, null, 8 average to 6. Only source is null-checked here; selector is
            // forwarded as given.
            return ValueEnumerableExtensions.Average((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), selector);
        }

        /// <summary>Computes the average of a sequence of <typeparamref name="TSource"/> values.</summary>
        /// <param name="source">A sequence of <typeparamref name="TSource"/> values to calculate the average of.</param>
        /// <returns>The average of the sequence of values.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException"><paramref name="source"/> contains no elements.</exception>
        /// <exception cref="System.OverflowException">The sum of the elements in <paramref name="source"/> is larger than <see cref="System.Int64"/>.</exception>
        public static decimal Average(this IEnumerable<decimal> source)
        {
            // decimal keeps exact base-10 arithmetic, so averaging 0.1m, 0.2m gives exactly 0.15m,
            // which float or double cannot represent exactly. An empty sequence throws rather than
            // producing 0m.
            return ValueEnumerableExtensions.Average((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Computes the average of a sequence of <typeparamref name="TSource"/> values.</summary>
        /// <param name="source">A sequence of nullable <typeparamref name="TSource"/> values to calculate the average of.</param>
        /// <returns>The average of the sequence of values, or null if the source sequence is empty or contains only values that are null.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.OverflowException">The sum of the elements in <paramref name="source"/> is larger than <see cref="System.Int64"/>.</exception>
        public static decimal? Average(this IEnumerable<decimal?> source)
        {
            // Null decimals are ignored in both the sum and the count. For 1.5m, null, 2.5m the
            // result is 2.0m. Null is returned when no non-null value is present.
            return ValueEnumerableExtensions.Average((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Computes the average of a sequence of <typeparamref name="TSource"/> values.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence of values that are used to calculate an average.</param>
        /// <param name="selector">A transform function to apply to each element.</param>
        /// <returns>The average of the sequence of values.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="selector"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException"><paramref name="source"/> contains no elements.</exception>
        /// <exception cref="System.OverflowException">The sum of the projected values in <paramref name="source"/> is larger than <see cref="System.Int64"/>.</exception>
        public static decimal Average<TSource>(this IEnumerable<TSource> source, Func<TSource, decimal> selector)
        {
            // The projected decimals are averaged with decimal precision. Prices 10.00m and 10.01m
            // average to 10.005m with no rounding to binary. An empty source throws
            // InvalidOperationException.
            return ValueEnumerableExtensions.Average((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), selector);
        }

        /// <summary>Computes the average of a sequence of <typeparamref name="TSource"/> values.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence of <typeparamref name="TSource"/> values to calculate the average of.</param>
        /// <param name="selector">A projection function to apply to each element.</param>
        /// <returns>The average of the sequence of values.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="selector"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException"><paramref name="source"/> contains no elements.</exception>
        /// <exception cref="System.OverflowException"><paramref name="source"/> contains too large a number of elements.</exception>
        public static decimal? Average<TSource>(this IEnumerable<TSource> source, Func<TSource, decimal?> selector)
        {
            // Nulls returned by selector are skipped. If every projection is null, the result is
            // null. Projections 3m, null, 5m give 4m. Only source gets the eager null check in
            // this wrapper.
            return ValueEnumerableExtensions.Average((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), selector);
        }

        /// <summary>Computes the average of a sequence of <typeparamref name="TSource"/> values.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence of non-nullable numbers to calculate the average of.</param>
        /// <returns>The average of the sequence of values.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.OverflowException">The sum of the elements in <paramref name="source"/> is larger than <see cref="System.Int64"/>.</exception>
        public static double Average<TSource>(this IEnumerable<TSource> source) where TSource : struct
        {
            // The struct constraint admits any value type; the compiler does not restrict TSource
            // to numbers, so unsupported types only fail inside ZLinq. The result is always
            // double, so integers 1 and 2 average to 1.5 rather than truncating to 1.
            return ValueEnumerableExtensions.Average((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Computes the average of a sequence of nullable numeric values.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence of values to calculate the average of.</param>
        /// <returns>The average of the values.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.OverflowException">The sum of the elements in <paramref name="source"/> is larger than <see cref="System.Int64"/>.</exception>
        public static double? Average<TSource>(this IEnumerable<TSource?> source) where TSource : struct
        {
            // For nullable value types, nulls are excluded before averaging and the result is
            // double?. Integers 1, null, 4 give 2.5. An all-null or empty source gives null rather
            // than throwing.
            return ValueEnumerableExtensions.Average((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Computes the average of a sequence of numeric values that are obtained by invoking a transform function on each element of the input sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TResult">The type of the value returned by <paramref name="selector"/>.</typeparam>
        /// <param name="source">A sequence of values to calculate the average of.</param>
        /// <param name="selector">A transform function to apply to each element.</param>
        /// <returns>The average of the projected values.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException"><paramref name="source"/> contains no elements.</exception>
        /// <exception cref="System.OverflowException">The sum of the projected values in <paramref name="source"/> is larger than <see cref="System.Int64"/>.</exception>
        public static double Average<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector) where TResult : struct
        {
            // selector may return any value type, and the average is computed as double.
            // Projecting lengths 3 and 4 gives 3.5. The struct constraint on TResult is all the
            // compiler enforces about which results are acceptable.
            return ValueEnumerableExtensions.Average((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), selector);
        }

        /// <summary>Computes the average of a sequence of <typeparamref name="TSource"/> values.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TResult">The type of the value returned by <paramref name="selector"/>.</typeparam>
        /// <param name="source">A sequence of values to calculate the average of.</param>
        /// <param name="selector">A transform function to apply to each element.</param>
        /// <returns>The average of the projected values.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException"><paramref name="source"/> contains no elements.</exception>
        /// <exception cref="System.OverflowException"><paramref name="source"/> contains too large a number of elements.</exception>
        public static double? Average<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult?> selector) where TResult : struct
        {
            // Nullable projections are filtered before averaging, and the result stays nullable.
            // Projections 10, null, 20 give 15.0. Both delegates' nullability and the element
            // types are left to ZLinq; only source is tested for null here.
            return ValueEnumerableExtensions.Average((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), selector);
        }

        /// <summary>Split the elements of a sequence into chunks of size at most <paramref name="size"/>.</summary>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}" /> whose elements to chunk.</param>
        /// <param name="size">Maximum size of each chunk.</param>
        /// <returns>
        /// An <see cref="System.Collections.Generic.IEnumerable{T}" /> that contains the elements the input sequence split into chunks of size <paramref name="size"/>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"><paramref name="size"/> is below 1.</exception>
        public static ValueEnumerable<Linq.Chunk<Linq.FromEnumerable<TSource>, TSource>, TSource[]> Chunk<TSource>(this IEnumerable<TSource> source, int size)
        {
            // Each chunk is its own array, and only the last one can be shorter. Seven elements
            // with size 3 give arrays of 3, 3 and 1 elements. A size below 1 is rejected with
            // ArgumentOutOfRangeException, as documented.
            return ValueEnumerableExtensions.Chunk((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), size);
        }

        /// <summary>Concatenates two sequences.</summary>
        /// <typeparam name="TSource">The type of the elements of the input sequence.</typeparam>
        /// <param name="source">The first sequence to concatenate.</param>
        /// <param name="second">The sequence to concatenate to the first sequence.</param>
        /// <returns>A sequence that contains the concatenated elements of the two input sequences.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="second"/> is null.</exception>
        public static ValueEnumerable<Linq.Concat<Linq.FromEnumerable<TSource>, TEnumerator2, TSource>, TSource> Concat<TEnumerator2, TSource>(this IEnumerable<TSource> source, ValueEnumerable<TEnumerator2, TSource> second)
            where TEnumerator2 : struct, IValueEnumerator<TSource>
        {
            // This overload takes the second sequence as a ZLinq ValueEnumerable, so it stays in
            // ZLinq's typed pipeline instead of being wrapped as an IEnumerable. The source comes
            // first: 1, 2 followed by 3 yields 1, 2, 3.
            return ValueEnumerableExtensions.Concat((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second);
        }

        /// <summary>Concatenates two sequences.</summary>
        /// <typeparam name="TSource">The type of the elements of the input sequence.</typeparam>
        /// <param name="source">The first sequence to concatenate.</param>
        /// <param name="second">The sequence to concatenate to the first sequence.</param>
        /// <returns>A sequence that contains the concatenated elements of the two input sequences.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="second"/> is null.</exception>
        public static ValueEnumerable<Linq.Concat<Linq.FromEnumerable<TSource>, Linq.FromEnumerable<TSource>, TSource>, TSource> Concat<TSource>(this IEnumerable<TSource> source, IEnumerable<TSource> second)
        {
            // The second sequence is an ordinary IEnumerable<T> and is passed on as given; only
            // source is null-checked in this method. Concatenating 1, 2 with an empty list yields
            // just 1, 2.
            return ValueEnumerableExtensions.Concat((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second);
        }

        /// <summary>Determines whether a sequence contains a specified element by using the default equality comparer.</summary>
        /// <typeparam name="TSource">The type of the elements in <paramref name="source"/>.</typeparam>
        /// <param name="source">A sequence in which to locate a value.</param>
        /// <param name="value">The value to locate in the sequence.</param>
        /// <returns>true if the source sequence contains an element that has the specified value; otherwise, false.</returns>
        public static bool Contains<TSource>(this IEnumerable<TSource> source, TSource value)
        {
            // Uses the default equality comparer for TSource, so reference types compare by their
            // Equals override, or by reference when there is none. A null source throws here even
            // though the exception tag is missing from the summary.
            return ValueEnumerableExtensions.Contains((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), value);
        }

        /// <summary>Determines whether a sequence contains a specified element by using a specified <see cref="System.Collections.Generic.IEqualityComparer{T}"/>.</summary>
        /// <typeparam name="TSource">The type of the elements in <paramref name="source"/>.</typeparam>
        /// <param name="source">A sequence in which to locate a value.</param>
        /// <param name="value">The value to locate in the sequence.</param>
        /// <param name="comparer">An equality comparer to compare values.</param>
        /// <returns>true if the source sequence contains an element that has the specified value; otherwise, false.</returns>
        public static bool Contains<TSource>(this IEnumerable<TSource> source, TSource value, IEqualityComparer<TSource>? comparer)
        {
            // comparer is nullable in the signature and is passed on unchanged. With a
            // case-insensitive string comparer, "Apple" is found in a source holding "apple". Only
            // source is checked for null in this method.
            return ValueEnumerableExtensions.Contains((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), value, comparer);
        }

        /// <summary>
        /// Copies the contents of this value types enumerable into a destination <see cref="Span{T}" />.
        /// </summary>
        /// <param name="source">The enumerable to copy items from.</param>
        /// <param name="dest">The span to copy items into.</param>
        /// <returns>The number of items copied into the given span.</returns>
        /// <exception cref="ArgumentException">There was insufficient space in the destination <see cref="Span{T}" />.</exception>
        public static int CopyTo<T>(this IEnumerable<T> source, Span<T> dest)
        {
            // Writes into the caller's span from index 0 and returns how many items were written.
            // Copying 3 items into a span of 5 returns 3 and leaves positions 3 and 4 untouched. A
            // span too small for the source throws ArgumentException, as documented.
            return ValueEnumerableExtensions.CopyTo((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), dest);
        }

        /// <summary>Copies the elements of <see cref="System.Collections.Generic.IEnumerable{T}"/> into a <see cref="System.Collections.Generic.List{T}"/>.</summary>
        /// <param name="source">The enumerable to copy items from.</param>
        /// <param name="list">The list to copy items into.</param>
        public static void CopyTo<T>(this IEnumerable<T> source, List<T> list)
        {
            // Writes into a list that the caller owns; the method returns nothing. Whether
            // existing entries of list are kept or replaced is decided by ZLinq, not by this
            // wrapper. Only source is null-checked here.
            ValueEnumerableExtensions.CopyTo((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), list);
        }

        /// <summary>Returns a number that represents how many elements in the specified sequence satisfy a condition.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence that contains elements to be tested and counted.</param>
        /// <returns>A number that represents how many elements in the sequence satisfy the condition in the predicate function.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.OverflowException"><paramref name="source"/> contains too many elements.</exception>
        public static int Count<TSource>(this IEnumerable<TSource> source)
        {
            // The result is an int, so sources with more than int.MaxValue elements overflow. Use
            // LongCount when a sequence can be that long. Collections that already know their
            // count may answer without reading every element.
            return ValueEnumerableExtensions.Count((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Returns a number that represents how many elements in the specified sequence satisfy a condition.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence that contains elements to be tested and counted.</param>
        /// <param name="predicate">A function to test each element for a condition.</param>
        /// <returns>A number that represents how many elements in the sequence satisfy the condition in the predicate function.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="predicate"/> is null.</exception>
        /// <exception cref="System.OverflowException"><paramref name="source"/> contains too many elements.</exception>
        public static int Count<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            // Counts the elements for which the predicate returns true, so every element is
            // tested. For 1, 2, 3, 4 with x => x % 2 == 0 the result is 2. The int result has the
            // same overflow limit as Count().
            return ValueEnumerableExtensions.Count((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), predicate);
        }

        /// <summary>Groups the elements of a sequence and gets the count of each group, where the key is the group key and the value is the count.</summary>
        /// <typeparam name="TSource">The type of elements in the source sequence.</typeparam>
        /// <typeparam name="TKey">The type of the group keys.</typeparam>
        /// <param name="source">The sequence to evaluate.</param>
        /// <param name="keySelector">Key selector for each element.</param>
        public static ValueEnumerable<Linq.CountBy<Linq.FromEnumerable<TSource>, TSource, TKey>, KeyValuePair<TKey, int>> CountBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            // Yields one KeyValuePair per distinct key, with the number of elements having that
            // key. For "a", "b", "a" the pairs are (a, 2) and (b, 1). The default equality
            // comparer for TKey decides which keys count as equal.
            return ValueEnumerableExtensions.CountBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector);
        }

        /// <summary>Groups the elements of a sequence and gets the count of each group, where the key is the group key and the value is the count.</summary>
        /// <typeparam name="TSource">The type of elements in the source sequence.</typeparam>
        /// <typeparam name="TKey">The type of the group keys.</typeparam>
        /// <param name="source">The sequence to evaluate.</param>
        /// <param name="keySelector">Key selector for each element.</param>
        /// <param name="keyComparer">Equality comparer instance of key's hash table.</param>
        public static ValueEnumerable<Linq.CountBy<Linq.FromEnumerable<TSource>, TSource, TKey>, KeyValuePair<TKey, int>> CountBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IEqualityComparer<TKey>? keyComparer)
        {
            // Same as CountBy without a comparer, but keys are compared with keyComparer, which
            // may be null according to its annotation. A case-insensitive comparer turns "A", "a",
            // "b" into (A, 2) and (b, 1), keyed by the first spelling seen.
            return ValueEnumerableExtensions.CountBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, keyComparer);
        }

        /// <summary>
        /// Yields the source unchanged when it has elements, and otherwise a single
        /// default(TSource) value.
        /// </summary>
        public static ValueEnumerable<Linq.DefaultIfEmpty<Linq.FromEnumerable<TSource>, TSource>, TSource> DefaultIfEmpty<TSource>(this IEnumerable<TSource> source)
        {
            // For an empty list of int, the pipeline yields one 0. For a non-empty source it
            // yields exactly the source's elements. The null check on source fires at this call,
            // before any enumeration.
            return ValueEnumerableExtensions.DefaultIfEmpty((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>
        /// Like the overload above, but the single fallback element is defaultValue instead of
        /// default(TSource).
        /// </summary>
        public static ValueEnumerable<Linq.DefaultIfEmpty<Linq.FromEnumerable<TSource>, TSource>, TSource> DefaultIfEmpty<TSource>(this IEnumerable<TSource> source, TSource defaultValue)
        {
            // An empty source yields exactly one element, defaultValue. For an empty list of int
            // with defaultValue -1, the result is -1. When source has elements, defaultValue is
            // never produced.
            return ValueEnumerableExtensions.DefaultIfEmpty((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), defaultValue);
        }

        /// <summary>Returns distinct elements from a sequence by using the default equality comparer to compare values.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The sequence to remove duplicate elements from.</param>
        /// <returns>A sequence that contains distinct elements from the source sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public static ValueEnumerable<Linq.Distinct<Linq.FromEnumerable<TSource>, TSource>, TSource> Distinct<TSource>(this IEnumerable<TSource> source)
        {
            // Removes duplicates using the default equality comparer for TSource. For 1, 2, 1, 3
            // the distinct elements are 1, 2 and 3. Reference types without an Equals override
            // compare by reference, so equal-looking objects are all kept.
            return ValueEnumerableExtensions.Distinct((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Returns distinct elements from a sequence by using a specified <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare values.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The sequence to remove duplicate elements from.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare values.</param>
        /// <returns>A sequence that contains distinct elements from the source sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public static ValueEnumerable<Linq.Distinct<Linq.FromEnumerable<TSource>, TSource>, TSource> Distinct<TSource>(this IEnumerable<TSource> source, IEqualityComparer<TSource>? comparer)
        {
            // The nullable comparer is passed on as given and decides what counts as a duplicate.
            // With a case-insensitive string comparer, "a" and "A" count as one value. Only source
            // is null-checked here.
            return ValueEnumerableExtensions.Distinct((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), comparer);
        }

        /// <summary>Returns distinct elements from a sequence according to a specified key selector function.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The type of key to distinguish elements by.</typeparam>
        /// <param name="source">The sequence to remove duplicate elements from.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <returns>A sequence that contains distinct elements from the source sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> is null.</exception>
        public static ValueEnumerable<Linq.DistinctBy<Linq.FromEnumerable<TSource>, TSource, TKey>, TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            // Duplicates are decided by the key that keySelector extracts, not by the whole
            // element. People distinct by age 30, 30, 40 give two elements. Only source is checked
            // for null; keySelector is forwarded without a check.
            return ValueEnumerableExtensions.DistinctBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector);
        }

        /// <summary>Returns distinct elements from a sequence according to a specified key selector function and using <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The type of key to distinguish elements by.</typeparam>
        /// <param name="source">The sequence to remove duplicate elements from.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>A sequence that contains distinct elements from the source sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> is null.</exception>
        public static ValueEnumerable<Linq.DistinctBy<Linq.FromEnumerable<TSource>, TSource, TKey>, TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IEqualityComparer<TKey>? comparer)
        {
            // Keys are compared with the supplied nullable comparer, which controls which elements
            // collapse together. Distinct by name with a case-insensitive comparer treats "Ann"
            // and "ann" as one key. keySelector and comparer reach ZLinq unchecked.
            return ValueEnumerableExtensions.DistinctBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, comparer);
        }

        /// <summary>Returns the element at a specified index in a sequence or throws an exception if the index is out of range.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The <see cref="System.Collections.Generic.IEnumerable{T}"/> to return the element from.</param>
        /// <param name="index">The zero-based index of the element to retrieve.</param>
        /// <returns>The element at the index position in the source sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is less than 0 or greater than or equal to the number of elements in <paramref name="source"/>.</exception>
        public static TSource ElementAt<TSource>(this IEnumerable<TSource> source, int index)
        {
            // Zero-based position counted from the start. For 10, 20, 30, index 2 returns 30,
            // while index 3 or -1 throws ArgumentOutOfRangeException. Without a count the source
            // has to be walked to reach the index.
            return ValueEnumerableExtensions.ElementAt((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), index);
        }

        /// <summary>Returns the element at a specified index in a sequence or throws an exception if the index is out of range.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The <see cref="System.Collections.Generic.IEnumerable{T}"/> to return the element from.</param>
        /// <param name="index">The index position (from start or end) of the element to retrieve.</param>
        /// <returns>The element at the index position in the source sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is less than 0 or greater than or equal to the number of elements in <paramref name="source"/>.</exception>
        public static TSource ElementAt<TSource>(this IEnumerable<TSource> source, Index index)
        {
            // A System.Index may count from the end. With ^1 over five elements the result is the
            // one at position 4; with ^5 it is position 0. A from-end index needs the total length
            // before the element can be located.
            return ValueEnumerableExtensions.ElementAt((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), index);
        }

        /// <summary>Returns the element at a specified index in a sequence or a default value if the index is out of range.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The <see cref="System.Collections.Generic.IEnumerable{T}"/> to return the element from.</param>
        /// <param name="index">The zero-based index of the element to retrieve.</param>
        /// <returns>default if the index is outside the bounds of the source sequence; otherwise, the element at the specified position in the source sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public static TSource ElementAtOrDefault<TSource>(this IEnumerable<TSource> source, int index)
        {
            // An out-of-range index returns default(TSource) instead of throwing, so for reference
            // types null is ambiguous with a stored null. For 10, 20, index 5 returns 0 for int.
            return ValueEnumerableExtensions.ElementAtOrDefault((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), index);
        }

        /// <summary>Returns the element at a specified index in a sequence or a default value if the index is out of range.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The <see cref="System.Collections.Generic.IEnumerable{T}"/> to return the element from.</param>
        /// <param name="index">The index position (from start or end) of the element to retrieve.</param>
        /// <returns>default if the index is outside the bounds of the source sequence; otherwise, the element at the specified position in the source sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public static TSource ElementAtOrDefault<TSource>(this IEnumerable<TSource> source, Index index)
        {
            // A from-end Index that falls outside the sequence gives default(TSource) rather than
            // an exception. Over three elements, ^1 gives the last element and ^4 gives the
            // default. The source still has to be measured for from-end positions.
            return ValueEnumerableExtensions.ElementAtOrDefault((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), index);
        }

        /// <summary>Produces the set difference of two sequences by using the default equality comparer to compare values.</summary>
        /// <typeparam name="TSource">The type of the elements in the sequences.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements that are not also in <paramref name="second"/> will be returned.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements that also occur in the first sequence will cause those elements to be removed from the returned sequence.</param>
        /// <returns>A sequence that contains the set difference of the elements of two sequences.</returns>
        public static ValueEnumerable<Linq.Except<Linq.FromEnumerable<TSource>, TEnumerator2, TSource>, TSource> Except<TEnumerator2, TSource>(this IEnumerable<TSource> source, ValueEnumerable<TEnumerator2, TSource> second)
            where TEnumerator2 : struct, IValueEnumerator<TSource>
        {
            // Elements of source that also appear in the ZLinq second sequence are removed, using
            // the default comparer. 1, 2, 3 except 2 yields 1 and 3. Duplicates within source come
            // out only once.
            return ValueEnumerableExtensions.Except((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second);
        }

        /// <summary>Produces the set difference of two sequences by using the specified <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare values.</summary>
        /// <typeparam name="TSource">The type of the elements in the sequences.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements that are not also in <paramref name="second"/> will be returned.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements that also occur in the first sequence will cause those elements to be removed from the returned sequence.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare values.</param>
        /// <returns>A sequence that contains the set difference of the elements of two sequences.</returns>
        public static ValueEnumerable<Linq.Except<Linq.FromEnumerable<TSource>, TEnumerator2, TSource>, TSource> Except<TEnumerator2, TSource>(this IEnumerable<TSource> source, ValueEnumerable<TEnumerator2, TSource> second, IEqualityComparer<TSource>? comparer)
            where TEnumerator2 : struct, IValueEnumerator<TSource>
        {
            // Same set difference with a nullable comparer that decides equality. With a
            // case-insensitive comparer, "A" in source is removed by "a" in second. Only source is
            // checked for null; second and comparer are forwarded as given.
            return ValueEnumerableExtensions.Except((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, comparer);
        }

        /// <summary>Produces the set difference of two sequences by using the default equality comparer to compare values.</summary>
        /// <typeparam name="TSource">The type of the elements in the sequences.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements that are not also in <paramref name="second"/> will be returned.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements that also occur in the first sequence will cause those elements to be removed from the returned sequence.</param>
        /// <returns>A sequence that contains the set difference of the elements of two sequences.</returns>
        public static ValueEnumerable<Linq.Except<Linq.FromEnumerable<TSource>, Linq.FromEnumerable<TSource>, TSource>, TSource> Except<TSource>(this IEnumerable<TSource> source, IEnumerable<TSource> second)
        {
            // Here second is a plain IEnumerable<T>. Set difference: 1, 1, 2, 3 except 3 gives 1,
            // 2, each once. The null check covers source only, so a null second is left for ZLinq
            // to handle.
            return ValueEnumerableExtensions.Except((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second);
        }

        /// <summary>Produces the set difference of two sequences by using the default equality comparer to compare values.</summary>
        /// <typeparam name="TSource">The type of the elements in the sequences.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements that are not also in <paramref name="second"/> will be returned.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements that also occur in the first sequence will cause those elements to be removed from the returned sequence.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare values.</param>
        /// <returns>A sequence that contains the set difference of the elements of two sequences.</returns>
        public static ValueEnumerable<Linq.Except<Linq.FromEnumerable<TSource>, Linq.FromEnumerable<TSource>, TSource>, TSource> Except<TSource>(this IEnumerable<TSource> source, IEnumerable<TSource> second, IEqualityComparer<TSource>? comparer)
        {
            // Set difference over plain sequences with a custom comparer, whose equality and hash
            // code both decide membership. A comparer whose GetHashCode disagrees with its Equals
            // can let matching elements through.
            return ValueEnumerableExtensions.Except((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, comparer);
        }

        /// <summary>Produces the set difference of two sequences according to a specified key selector function.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by <paramref name="keySelector"/>.</typeparam>
        /// <param name="source">A sequence whose elements that are not also in <paramref name="second"/> will be returned.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements that also occur in the first sequence will cause those elements to be removed from the returned sequence.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <returns>A sequence that contains the set difference of the elements of two sequences.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> is null.</exception>
        public static ValueEnumerable<Linq.ExceptBy<Linq.FromEnumerable<TSource>, TEnumerator2, TSource, TKey>, TSource> ExceptBy<TEnumerator2, TSource, TKey>(this IEnumerable<TSource> source, ValueEnumerable<TEnumerator2, TKey> second, Func<TSource, TKey> keySelector)
            where TEnumerator2 : struct, IValueEnumerator<TKey>
        {
            // second holds keys, not elements. An element is dropped when its key, taken by
            // keySelector, is found among them. People with ids 1, 2, 3 except keys 2 keeps ids 1
            // and 3. second is a ZLinq ValueEnumerable of keys.
            return ValueEnumerableExtensions.ExceptBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, keySelector);
        }

        /// <summary>Produces the set difference of two sequences according to a specified key selector function.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by <paramref name="keySelector"/>.</typeparam>
        /// <param name="source">A sequence whose elements that are not also in <paramref name="second"/> will be returned.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements that also occur in the first sequence will cause those elements to be removed from the returned sequence.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>A sequence that contains the set difference of the elements of two sequences.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> is null.</exception>
        public static ValueEnumerable<Linq.ExceptBy<Linq.FromEnumerable<TSource>, TEnumerator2, TSource, TKey>, TSource> ExceptBy<TEnumerator2, TSource, TKey>(this IEnumerable<TSource> source, ValueEnumerable<TEnumerator2, TKey> second, Func<TSource, TKey> keySelector, IEqualityComparer<TKey>? comparer)
            where TEnumerator2 : struct, IValueEnumerator<TKey>
        {
            // The comparer works on keys, so second and the keySelector output must match TKey.
            // With a case-insensitive comparer, a person named "Bob" is removed by the key "BOB".
            // Only source is null-checked in this wrapper.
            return ValueEnumerableExtensions.ExceptBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, keySelector, comparer);
        }

        /// <summary>Produces the set difference of two sequences according to a specified key selector function.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by <paramref name="keySelector"/>.</typeparam>
        /// <param name="source">A sequence whose elements that are not also in <paramref name="second"/> will be returned.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements that also occur in the first sequence will cause those elements to be removed from the returned sequence.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <returns>A sequence that contains the set difference of the elements of two sequences.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> is null.</exception>
        public static ValueEnumerable<Linq.ExceptBy<Linq.FromEnumerable<TSource>, Linq.FromEnumerable<TKey>, TSource, TKey>, TSource> ExceptBy<TSource, TKey>(this IEnumerable<TSource> source, IEnumerable<TKey> second, Func<TSource, TKey> keySelector)
        {
            // Same key-based difference with second as a plain IEnumerable of keys. Products with
            // codes "x", "y" except codes "y" leaves product "x". keySelector and second reach
            // ZLinq without a null check here.
            return ValueEnumerableExtensions.ExceptBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, keySelector);
        }

        /// <summary>Produces the set difference of two sequences according to a specified key selector function.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by <paramref name="keySelector"/>.</typeparam>
        /// <param name="source">A sequence whose elements that are not also in <paramref name="second"/> will be returned.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements that also occur in the first sequence will cause those elements to be removed from the returned sequence.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>A sequence that contains the set difference of the elements of two sequences.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> is null.</exception>
        public static ValueEnumerable<Linq.ExceptBy<Linq.FromEnumerable<TSource>, Linq.FromEnumerable<TKey>, TSource, TKey>, TSource> ExceptBy<TSource, TKey>(this IEnumerable<TSource> source, IEnumerable<TKey> second, Func<TSource, TKey> keySelector, IEqualityComparer<TKey>? comparer)
        {
            // Key-based difference with a custom nullable key comparer and an IEnumerable of keys.
            // The comparer alone decides matches; element types other than the key are never
            // compared. Only source gets the eager null check.
            return ValueEnumerableExtensions.ExceptBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, keySelector, comparer);
        }

        /// <summary>Returns the first element in a sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The <see cref="System.Collections.Generic.IEnumerable{T}"/> to return the first element of.</param>
        /// <returns>The first element in the specified sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException">The source sequence is empty.</exception>
        public static TSource First<TSource>(this IEnumerable<TSource> source)
        {
            // Throws InvalidOperationException on an empty source. Use FirstOrDefault when an
            // empty source is allowed. Only the first element is read, so a very long or endless
            // source still returns at once.
            return ValueEnumerableExtensions.First((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Returns the first element in a sequence that satisfies a specified condition.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> to return an element from.</param>
        /// <param name="predicate">A function to test each element for a condition.</param>
        /// <returns>The first element in the sequence that passes the test in the specified predicate function.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="predicate"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException">No element satisfies the condition in <paramref name="predicate"/>.
        ///  -or-
        ///  The source sequence is empty.</exception>
        public static TSource First<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            // Reads until the first element that passes, so the predicate may run on only a
            // prefix. For 4, 7, 9 with x => x > 5 the result is 7. If nothing matches, it throws
            // rather than returning a default.
            return ValueEnumerableExtensions.First((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), predicate);
        }

        /// <summary>Returns the first element of a sequence, or the system.Default value if no element is found.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The <see cref="System.Collections.Generic.IEnumerable{T}"/> to return the first element of.</param>
        /// <returns>default(<typeparamref name="TSource"/>) if source is empty. Otherwise, the first element in source.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public static TSource FirstOrDefault<TSource>(this IEnumerable<TSource> source)
        {
            // An empty source yields default(TSource): 0 for int and null for reference types. A
            // stored null first element and an empty source therefore look the same to the caller.
            return ValueEnumerableExtensions.FirstOrDefault((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Returns the first element of a sequence, or a specified default value if no element is found.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The <see cref="System.Collections.Generic.IEnumerable{T}"/> to return the first element of.</param>
        /// <param name="defaultValue">The value to return if the sequence is empty.</param>
        /// <returns>defaultValue if source is empty; otherwise, the first element in source.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public static TSource FirstOrDefault<TSource>(this IEnumerable<TSource> source, TSource defaultValue)
        {
            // defaultValue is returned only when source is empty, which lets callers pick a
            // sentinel such as -1 that cannot be confused with real data. For an empty list and -1
            // the result is -1.
            return ValueEnumerableExtensions.FirstOrDefault((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), defaultValue);
        }

        /// <summary>Returns the first element of the sequence that satisfies a condition or a default value if no such element is found.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> to return an element from.</param>
        /// <param name="predicate">A function to test each element for a condition.</param>
        /// <returns>default(<typeparamref name="TSource"/>) if source is empty or if no element passes the test specified by predicate; otherwise, the first element in source that passes the test specified by predicate.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="predicate"/> is null.</exception>
        public static TSource FirstOrDefault<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            // Returns the first match, or default(TSource) when none match or the source is empty.
            // For 1, 3 with x => x > 5 the int result is 0, which is indistinguishable from a real
            // 0 element.
            return ValueEnumerableExtensions.FirstOrDefault((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), predicate);
        }

        /// <summary>Returns the first element of the sequence that satisfies a condition or a default value if no such element is found.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> to return an element from.</param>
        /// <param name="predicate">A function to test each element for a condition.</param>
        /// <param name="defaultValue">The value to return if the sequence is empty or if no element passes the test in predicate.</param>
        /// <returns>default(<typeparamref name="TSource"/>) if source is empty or if no element passes the test specified by predicate; otherwise, the first element in source that passes the test specified by predicate.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="predicate"/> is null.</exception>
        public static TSource FirstOrDefault<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate, TSource defaultValue)
        {
            // When no element satisfies the predicate, defaultValue is returned instead of
            // default(TSource). For 1, 3 with x => x > 5 and defaultValue -1 the result is -1.
            return ValueEnumerableExtensions.FirstOrDefault((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), predicate, defaultValue);
        }

        /// <summary>Groups the elements of a sequence according to a specified key selector function.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector"/>.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements to group.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <returns>enumerable whose elements are grouping.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> is null.</exception>
        public static ValueEnumerable<Linq.GroupBy<Linq.FromEnumerable<TSource>, TSource, TKey>, System.Linq.IGrouping<TKey, TSource>> GroupBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            // Groups by key with the default comparer. Each returned element is a
            // System.Linq.IGrouping, so callers still depend on that interface even though the
            // pipeline is ZLinq's. For 1, 2, 3 grouped by x % 2 there are two groups, keyed 1 and
            // 0.
            return ValueEnumerableExtensions.GroupBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector);
        }

        /// <summary>Groups the elements of a sequence according to a specified key selector function.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector"/>.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements to group.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>enumerable whose elements are grouping.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> is null.</exception>
        public static ValueEnumerable<Linq.GroupBy<Linq.FromEnumerable<TSource>, TSource, TKey>, System.Linq.IGrouping<TKey, TSource>> GroupBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IEqualityComparer<TKey>? comparer)
        {
            // Keys are matched with the nullable comparer. A case-insensitive comparer places
            // "Ann" and "ann" in one grouping. Only source is checked for null before forwarding.
            return ValueEnumerableExtensions.GroupBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, comparer);
        }

        /// <summary>Groups the elements of a sequence according to a specified key selector function and projects the elements for each group by using a specified function.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector"/>.</typeparam>
        /// <typeparam name="TElement">The type of the elements in the grouping that is returned.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements to group.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <param name="elementSelector">A function to map each source element to an element in the grouping.</param>
        /// <returns>enumerable whose elements are grouping.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> or <paramref name="elementSelector"/> is null.</exception>
        public static ValueEnumerable<Linq.GroupBy2<Linq.FromEnumerable<TSource>, TSource, TKey, TElement>, System.Linq.IGrouping<TKey, TElement>> GroupBy<TSource, TKey, TElement>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, Func<TSource, TElement> elementSelector)
        {
            // elementSelector decides what each grouping holds, while keySelector still decides
            // where it goes. Grouping people by city and selecting names gives groupings of
            // strings keyed by city.
            return ValueEnumerableExtensions.GroupBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, elementSelector);
        }

        /// <summary>Groups the elements of a sequence according to a specified key selector function.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector"/>.</typeparam>
        /// <typeparam name="TElement">The type of the elements in the grouping that is returned.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements to group.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <param name="elementSelector">A function to map each source element to an element in the grouping.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>enumerable whose elements are grouping.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> or <paramref name="elementSelector"/> is null.</exception>
        public static ValueEnumerable<Linq.GroupBy2<Linq.FromEnumerable<TSource>, TSource, TKey, TElement>, System.Linq.IGrouping<TKey, TElement>> GroupBy<TSource, TKey, TElement>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, Func<TSource, TElement> elementSelector, IEqualityComparer<TKey>? comparer)
        {
            // Both selectors are applied and keys are compared with the given comparer. Items
            // whose keys are equal under comparer share one grouping, whatever their other fields.
            // Only source is checked here.
            return ValueEnumerableExtensions.GroupBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, elementSelector, comparer);
        }

        /// <summary>Groups the elements of a sequence according to a specified key selector function and creates a result value from each group and its key.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector"/>.</typeparam>
        /// <typeparam name="TResult">The type of the result value returned by <paramref name="resultSelector"/>.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements to group.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <param name="resultSelector">A function to create a result value from each group.</param>
        /// <returns>enumerable whose elements are result value created from group and its key</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> or <paramref name="resultSelector"/> is null.</exception>
        public static ValueEnumerable<Linq.GroupBy3<Linq.FromEnumerable<TSource>, TSource, TKey, TResult>, TResult> GroupBy<TSource, TKey, TResult>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, Func<TKey, IEnumerable<TSource>, TResult> resultSelector)
        {
            // resultSelector receives each key and its elements as IEnumerable<TSource> and
            // returns one result per group. For 1, 2, 3 grouped by x % 2 with (k, g) => g.Count()
            // the results are 2 and 1.
            return ValueEnumerableExtensions.GroupBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, resultSelector);
        }

        /// <summary>Groups the elements of a sequence according to a key selector function. The keys are compared by using a comparer and each group's elements are projected by using a specified function.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector"/>.</typeparam>
        /// <typeparam name="TResult">The type of the result value returned by <paramref name="resultSelector"/>.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements to group.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <param name="resultSelector">A function to create a result value from each group.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>enumerable whose elements are result value created from group and its key</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> or <paramref name="resultSelector"/> is null.</exception>
        public static ValueEnumerable<Linq.GroupBy3<Linq.FromEnumerable<TSource>, TSource, TKey, TResult>, TResult> GroupBy<TSource, TKey, TResult>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, Func<TKey, IEnumerable<TSource>, TResult> resultSelector, IEqualityComparer<TKey>? comparer)
        {
            // Same as the previous overload, with a nullable key comparer deciding group
            // membership. resultSelector still runs once per distinct key as the comparer defines
            // it. keySelector and resultSelector are forwarded unchecked.
            return ValueEnumerableExtensions.GroupBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, resultSelector, comparer);
        }

        /// <summary>Groups the elements of a sequence according to a specified key selector function and creates a result value from each group and its key.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector"/>.</typeparam>
        /// <typeparam name="TElement">The type of the elements in each System.Linq.IGrouping`2.</typeparam>
        /// <typeparam name="TResult">The type of the result value returned by <paramref name="resultSelector"/>.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements to group.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <param name="elementSelector">A function to map each source element to an element in the grouping.</param>
        /// <param name="resultSelector">A function to create a result value from each group.</param>
        /// <returns>enumerable whose elements are result value created from group and its key</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> or <paramref name="elementSelector"/> or <paramref name="resultSelector"/> is null.</exception>
        public static ValueEnumerable<Linq.GroupBy4<Linq.FromEnumerable<TSource>, TSource, TKey, TElement, TResult>, TResult> GroupBy<TSource, TKey, TElement, TResult>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, Func<TSource, TElement> elementSelector, Func<TKey, IEnumerable<TElement>, TResult> resultSelector)
        {
            // elementSelector first maps each element, then resultSelector receives the key and
            // the mapped elements. Grouping orders by customer, selecting amounts, with (k, g) =>
            // g.Sum(), gives one total per customer.
            return ValueEnumerableExtensions.GroupBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, elementSelector, resultSelector);
        }

        /// <summary>Groups the elements of a sequence according to a specified key selector function and creates a result value from each group and its key.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector"/>.</typeparam>
        /// <typeparam name="TElement">The type of the elements in each System.Linq.IGrouping`2.</typeparam>
        /// <typeparam name="TResult">The type of the result value returned by <paramref name="resultSelector"/>.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements to group.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <param name="elementSelector">A function to map each source element to an element in the grouping.</param>
        /// <param name="resultSelector">A function to create a result value from each group.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>enumerable whose elements are result value created from group and its key</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> or <paramref name="elementSelector"/> or <paramref name="resultSelector"/> is null.</exception>
        public static ValueEnumerable<Linq.GroupBy4<Linq.FromEnumerable<TSource>, TSource, TKey, TElement, TResult>, TResult> GroupBy<TSource, TKey, TElement, TResult>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, Func<TSource, TElement> elementSelector, Func<TKey, IEnumerable<TElement>, TResult> resultSelector, IEqualityComparer<TKey>? comparer)
        {
            // Adds a comparer to the three-selector grouping. Four delegates and the comparer are
            // forwarded untouched; only source is tested for null. Elements whose keys are equal
            // under comparer are combined before resultSelector sees them.
            return ValueEnumerableExtensions.GroupBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, elementSelector, resultSelector, comparer);
        }

        /// <summary>Correlates the elements of two sequences based on equality of keys and groups the results. The default equality comparer is used to compare keys.</summary>
        /// <typeparam name="TOuter">The type of the elements of the first sequence.</typeparam>
        /// <typeparam name="TInner">The type of the elements of the second sequence.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by the key selector functions.</typeparam>
        /// <typeparam name="TResult">The type of the result elements.</typeparam>
        /// <param name="source">The first sequence to join.</param>
        /// <param name="inner">The sequence to join to the first sequence.</param>
        /// <param name="outerKeySelector">A function to extract the join key from each element of the first sequence.</param>
        /// <param name="innerKeySelector">A function to extract the join key from each element of the second sequence.</param>
        /// <param name="resultSelector">A function to create a result element from an element from the first sequence and a collection of matching elements from the second sequence.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that contains elements of type <typeparamref name="TResult"/> that are obtained by performing a grouped join on two sequences.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="inner"/> or <paramref name="outerKeySelector"/> or <paramref name="innerKeySelector"/> or resultSelector is null.</exception>
        public static ValueEnumerable<Linq.GroupJoin<Linq.FromEnumerable<TOuter>, TEnumerator2, TOuter, TInner, TKey, TResult>, TResult> GroupJoin<TEnumerator2, TOuter, TInner, TKey, TResult>(this IEnumerable<TOuter> source, ValueEnumerable<TEnumerator2, TInner> inner, Func<TOuter, TKey> outerKeySelector, Func<TInner, TKey> innerKeySelector, Func<TOuter, IEnumerable<TInner>, TResult> resultSelector)
            where TEnumerator2 : struct, IValueEnumerator<TInner>
        {
            // Each outer element is paired with all inner elements whose key matches, and outer
            // elements with no match still appear, paired with an empty collection. inner is a
            // ZLinq ValueEnumerable; only source is null-checked here.
            return ValueEnumerableExtensions.GroupJoin((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), inner, outerKeySelector, innerKeySelector, resultSelector);
        }

        /// <summary>Correlates the elements of two sequences based on equality of keys and groups the results. A specified <see cref="System.Collections.Generic.IEqualityComparer{T}"/> is used to compare keys.</summary>
        /// <typeparam name="TOuter">The type of the elements of the first sequence.</typeparam>
        /// <typeparam name="TInner">The type of the elements of the second sequence.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by the key selector functions.</typeparam>
        /// <typeparam name="TResult">The type of the result elements.</typeparam>
        /// <param name="source">The first sequence to join.</param>
        /// <param name="inner">The sequence to join to the first sequence.</param>
        /// <param name="outerKeySelector">A function to extract the join key from each element of the first sequence.</param>
        /// <param name="innerKeySelector">A function to extract the join key from each element of the second sequence.</param>
        /// <param name="resultSelector">A function to create a result element from an element from the first sequence and a collection of matching elements from the second sequence.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that contains elements of type <typeparamref name="TResult"/> that are obtained by performing a grouped join on two sequences.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="inner"/> or <paramref name="outerKeySelector"/> or <paramref name="innerKeySelector"/> or resultSelector is null.</exception>
        public static ValueEnumerable<Linq.GroupJoin<Linq.FromEnumerable<TOuter>, TEnumerator2, TOuter, TInner, TKey, TResult>, TResult> GroupJoin<TEnumerator2, TOuter, TInner, TKey, TResult>(this IEnumerable<TOuter> source, ValueEnumerable<TEnumerator2, TInner> inner, Func<TOuter, TKey> outerKeySelector, Func<TInner, TKey> innerKeySelector, Func<TOuter, IEnumerable<TInner>, TResult> resultSelector, IEqualityComparer<TKey>? comparer)
            where TEnumerator2 : struct, IValueEnumerator<TInner>
        {
            // Grouped join with a custom comparer for keys. An outer key "A" meets inner keys "a"
            // and "A" when the comparer ignores case. All selectors are passed on without the
            // eager null check that source gets.
            return ValueEnumerableExtensions.GroupJoin((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), inner, outerKeySelector, innerKeySelector, resultSelector, comparer);
        }

        /// <summary>Correlates the elements of two sequences based on equality of keys and groups the results. The default equality comparer is used to compare keys.</summary>
        /// <typeparam name="TOuter">The type of the elements of the first sequence.</typeparam>
        /// <typeparam name="TInner">The type of the elements of the second sequence.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by the key selector functions.</typeparam>
        /// <typeparam name="TResult">The type of the result elements.</typeparam>
        /// <param name="source">The first sequence to join.</param>
        /// <param name="inner">The sequence to join to the first sequence.</param>
        /// <param name="outerKeySelector">A function to extract the join key from each element of the first sequence.</param>
        /// <param name="innerKeySelector">A function to extract the join key from each element of the second sequence.</param>
        /// <param name="resultSelector">A function to create a result element from an element from the first sequence and a collection of matching elements from the second sequence.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that contains elements of type <typeparamref name="TResult"/> that are obtained by performing a grouped join on two sequences.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="inner"/> or <paramref name="outerKeySelector"/> or <paramref name="innerKeySelector"/> or resultSelector is null.</exception>
        public static ValueEnumerable<Linq.GroupJoin<Linq.FromEnumerable<TOuter>, Linq.FromEnumerable<TInner>, TOuter, TInner, TKey, TResult>, TResult> GroupJoin<TOuter, TInner, TKey, TResult>(this IEnumerable<TOuter> source, IEnumerable<TInner> inner, Func<TOuter, TKey> outerKeySelector, Func<TInner, TKey> innerKeySelector, Func<TOuter, IEnumerable<TInner>, TResult> resultSelector)
        {
            // Grouped join with inner as a plain IEnumerable. One result per outer element: for
            // customers 1 and 2 and orders of customer 1 only, customer 2 still receives an empty
            // order list.
            return ValueEnumerableExtensions.GroupJoin((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), inner, outerKeySelector, innerKeySelector, resultSelector);
        }

        /// <summary>Correlates the elements of two sequences based on equality of keys and groups the results. A specified <see cref="System.Collections.Generic.IEqualityComparer{T}"/> is used to compare keys.</summary>
        /// <typeparam name="TOuter">The type of the elements of the first sequence.</typeparam>
        /// <typeparam name="TInner">The type of the elements of the second sequence.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by the key selector functions.</typeparam>
        /// <typeparam name="TResult">The type of the result elements.</typeparam>
        /// <param name="source">The first sequence to join.</param>
        /// <param name="inner">The sequence to join to the first sequence.</param>
        /// <param name="outerKeySelector">A function to extract the join key from each element of the first sequence.</param>
        /// <param name="innerKeySelector">A function to extract the join key from each element of the second sequence.</param>
        /// <param name="resultSelector">A function to create a result element from an element from the first sequence and a collection of matching elements from the second sequence.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that contains elements of type <typeparamref name="TResult"/> that are obtained by performing a grouped join on two sequences.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="inner"/> or <paramref name="outerKeySelector"/> or <paramref name="innerKeySelector"/> or resultSelector is null.</exception>
        public static ValueEnumerable<Linq.GroupJoin<Linq.FromEnumerable<TOuter>, Linq.FromEnumerable<TInner>, TOuter, TInner, TKey, TResult>, TResult> GroupJoin<TOuter, TInner, TKey, TResult>(this IEnumerable<TOuter> source, IEnumerable<TInner> inner, Func<TOuter, TKey> outerKeySelector, Func<TInner, TKey> innerKeySelector, Func<TOuter, IEnumerable<TInner>, TResult> resultSelector, IEqualityComparer<TKey>? comparer)
        {
            // Grouped join over plain sequences with a nullable key comparer. The comparer is
            // applied to keys from both selectors, so outerKeySelector and innerKeySelector must
            // produce compatible TKey values. Only source is checked.
            return ValueEnumerableExtensions.GroupJoin((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), inner, outerKeySelector, innerKeySelector, resultSelector, comparer);
        }

        /// <summary>Creates enumerable by assigning each item an index (starting at 0).</summary>
        /// <typeparam name="TSource">The type of elements in the source sequence.</typeparam>
        /// <param name="source">The sequence to evaluate.</param>
        public static ValueEnumerable<Linq.Index<Linq.FromEnumerable<TSource>, TSource>, (int Index, TSource Item)> Index<TSource>(this IEnumerable<TSource> source)
        {
            // Pairs each element with its zero-based position. For "a", "b", "c" the tuples are
            // (0, a), (1, b), (2, c). The index is the position in this pipeline, not in any list
            // the source was built from.
            return ValueEnumerableExtensions.Index((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Produces the set intersection of two sequences by using the default equality comparer to compare values.</summary>
        /// <typeparam name="TSource">The type of the elements of the input sequences.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements that also appear in <paramref name="second" /> are returned.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements that also appear in the first sequence are returned.</param>
        /// <returns>A sequence that contains the elements that form the set intersection of two sequences.</returns>
        public static ValueEnumerable<Linq.Intersect<Linq.FromEnumerable<TSource>, TEnumerator2, TSource>, TSource> Intersect<TEnumerator2, TSource>(this IEnumerable<TSource> source, ValueEnumerable<TEnumerator2, TSource> second)
            where TEnumerator2 : struct, IValueEnumerator<TSource>
        {
            // Returns elements of source that also appear in the ZLinq second sequence, each only
            // once. 1, 2, 2, 3 intersected with 2, 3, 4 gives 2, 3. The default equality comparer
            // is used.
            return ValueEnumerableExtensions.Intersect((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second);
        }

        /// <summary>Produces the set intersection of two sequences by using the specified <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare values.</summary>
        /// <typeparam name="TSource">The type of the elements of the input sequences.</typeparam>
        /// <param name="source">A sequence whose distinct elements that also appear in <paramref name="second" /> are returned.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements that also appear in the first sequence are returned.</param>
        /// <param name="comparer">The <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare values.</param>
        /// <returns>A sequence that contains the elements that form the set intersection of two sequences.</returns>
        public static ValueEnumerable<Linq.Intersect<Linq.FromEnumerable<TSource>, TEnumerator2, TSource>, TSource> Intersect<TEnumerator2, TSource>(this IEnumerable<TSource> source, ValueEnumerable<TEnumerator2, TSource> second, IEqualityComparer<TSource>? comparer)
            where TEnumerator2 : struct, IValueEnumerator<TSource>
        {
            // Intersection with a nullable comparer deciding equality. With case-insensitive
            // comparison, "A" in source matches "a" in second. Only source is checked for null in
            // this wrapper.
            return ValueEnumerableExtensions.Intersect((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, comparer);
        }

        /// <summary>Produces the set intersection of two sequences by using the default equality comparer to compare values.</summary>
        /// <typeparam name="TSource">The type of the elements of the input sequences.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements that also appear in <paramref name="second" /> are returned.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements that also appear in the first sequence are returned.</param>
        /// <returns>A sequence that contains the elements that form the set intersection of two sequences.</returns>
        public static ValueEnumerable<Linq.Intersect<Linq.FromEnumerable<TSource>, Linq.FromEnumerable<TSource>, TSource>, TSource> Intersect<TSource>(this IEnumerable<TSource> source, IEnumerable<TSource> second)
        {
            // Intersection against a plain IEnumerable second. Duplicates in source appear once in
            // the result, so 5, 5, 6 against 5 gives a single 5.
            return ValueEnumerableExtensions.Intersect((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second);
        }

        /// <summary>Produces the set intersection of two sequences by using the default equality comparer to compare values.</summary>
        /// <typeparam name="TSource">The type of the elements of the input sequences.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements that also appear in <paramref name="second" /> are returned.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements that also appear in the first sequence are returned.</param>
        /// <param name="comparer">The <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare values.</param>
        /// <returns>A sequence that contains the elements that form the set intersection of two sequences.</returns>
        public static ValueEnumerable<Linq.Intersect<Linq.FromEnumerable<TSource>, Linq.FromEnumerable<TSource>, TSource>, TSource> Intersect<TSource>(this IEnumerable<TSource> source, IEnumerable<TSource> second, IEqualityComparer<TSource>? comparer)
        {
            // Intersection over plain sequences with the given nullable comparer. A comparer whose
            // GetHashCode disagrees with its Equals can miss matches. second and comparer are
            // forwarded as given.
            return ValueEnumerableExtensions.Intersect((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, comparer);
        }

        /// <summary>Produces the set intersection of two sequences according to a specified key selector function.</summary>
        /// <typeparam name="TSource">The type of the elements of the input sequences.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by <paramref name="keySelector"/>.</typeparam>
        /// <param name="source">A sequence whose elements that also appear in <paramref name="second"/> are returned.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements that also appear in the first sequence are returned.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <returns>A sequence that contains the elements that form the set intersection of two sequences.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> is null.</exception>
        public static ValueEnumerable<Linq.IntersectBy<Linq.FromEnumerable<TSource>, TEnumerator2, TSource, TKey>, TSource> IntersectBy<TEnumerator2, TSource, TKey>(this IEnumerable<TSource> source, ValueEnumerable<TEnumerator2, TKey> second, Func<TSource, TKey> keySelector)
            where TEnumerator2 : struct, IValueEnumerator<TKey>
        {
            // Keeps elements of source whose key, via keySelector, occurs in second, which holds
            // keys rather than elements. Users with ids 1, 2, 3 intersected with keys 2, 4 keep
            // user 2. second is a ZLinq ValueEnumerable.
            return ValueEnumerableExtensions.IntersectBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, keySelector);
        }

        /// <summary>Produces the set intersection of two sequences according to a specified key selector function.</summary>
        /// <typeparam name="TSource">The type of the elements of the input sequences.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by <paramref name="keySelector"/>.</typeparam>
        /// <param name="source">A sequence whose elements that also appear in <paramref name="second"/> are returned.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements that also appear in the first sequence are returned.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>A sequence that contains the elements that form the set intersection of two sequences.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> is null.</exception>
        public static ValueEnumerable<Linq.IntersectBy<Linq.FromEnumerable<TSource>, TEnumerator2, TSource, TKey>, TSource> IntersectBy<TEnumerator2, TSource, TKey>(this IEnumerable<TSource> source, ValueEnumerable<TEnumerator2, TKey> second, Func<TSource, TKey> keySelector, IEqualityComparer<TKey>? comparer)
            where TEnumerator2 : struct, IValueEnumerator<TKey>
        {
            // Key-based intersection with a nullable key comparer. Only TKey values are compared,
            // so the element type may differ entirely from the key type. Only source is checked
            // for null.
            return ValueEnumerableExtensions.IntersectBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, keySelector, comparer);
        }

        /// <summary>Produces the set intersection of two sequences according to a specified key selector function.</summary>
        /// <typeparam name="TSource">The type of the elements of the input sequences.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by <paramref name="keySelector"/>.</typeparam>
        /// <param name="source">A sequence whose elements that also appear in <paramref name="second"/> are returned.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements that also appear in the first sequence are returned.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <returns>A sequence that contains the elements that form the set intersection of two sequences.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> is null.</exception>
        public static ValueEnumerable<Linq.IntersectBy<Linq.FromEnumerable<TSource>, Linq.FromEnumerable<TKey>, TSource, TKey>, TSource> IntersectBy<TSource, TKey>(this IEnumerable<TSource> source, IEnumerable<TKey> second, Func<TSource, TKey> keySelector)
        {
            // Key-based intersection with keys given as a plain IEnumerable. Products whose codes
            // are in "p1", "p3" are kept, each key at most once.
            return ValueEnumerableExtensions.IntersectBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, keySelector);
        }

        /// <summary>Produces the set intersection of two sequences according to a specified key selector function.</summary>
        /// <typeparam name="TSource">The type of the elements of the input sequences.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by <paramref name="keySelector"/>.</typeparam>
        /// <param name="source">A sequence whose elements that also appear in <paramref name="second"/> are returned.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose elements that also appear in the first sequence are returned.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>A sequence that contains the elements that form the set intersection of two sequences.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> is null.</exception>
        public static ValueEnumerable<Linq.IntersectBy<Linq.FromEnumerable<TSource>, Linq.FromEnumerable<TKey>, TSource, TKey>, TSource> IntersectBy<TSource, TKey>(this IEnumerable<TSource> source, IEnumerable<TKey> second, Func<TSource, TKey> keySelector, IEqualityComparer<TKey>? comparer)
        {
            // Key-based intersection over a plain key list with a custom comparer. The comparer
            // decides when an element's key counts as present. keySelector, second and comparer
            // reach ZLinq unchecked.
            return ValueEnumerableExtensions.IntersectBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, keySelector, comparer);
        }

        /// <summary>Correlates the elements of two sequences based on matching keys. The default equality comparer is used to compare keys.</summary>
        /// <typeparam name="TOuter">The type of the elements of the first sequence.</typeparam>
        /// <typeparam name="TInner">The type of the elements of the second sequence.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by the key selector functions.</typeparam>
        /// <typeparam name="TResult">The type of the result elements.</typeparam>
        /// <param name="source">The first sequence to join.</param>
        /// <param name="inner">The sequence to join to the first sequence.</param>
        /// <param name="outerKeySelector">A function to extract the join key from each element of the first sequence.</param>
        /// <param name="innerKeySelector">A function to extract the join key from each element of the second sequence.</param>
        /// <param name="resultSelector">A function to create a result element from two matching elements.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that has elements of type <typeparamref name="TResult"/> that are obtained by performing an inner join on two sequences.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="inner"/> or <paramref name="outerKeySelector"/> or <paramref name="innerKeySelector"/> or <paramref name="resultSelector"/> is null.</exception>
        public static ValueEnumerable<Linq.Join<Linq.FromEnumerable<TOuter>, TEnumerator2, TOuter, TInner, TKey, TResult>, TResult> Join<TEnumerator2, TOuter, TInner, TKey, TResult>(this IEnumerable<TOuter> source, ValueEnumerable<TEnumerator2, TInner> inner, Func<TOuter, TKey> outerKeySelector, Func<TInner, TKey> innerKeySelector, Func<TOuter, TInner, TResult> resultSelector)
            where TEnumerator2 : struct, IValueEnumerator<TInner>
        {
            // Inner join: one result per matching outer and inner pair, and outer elements with no
            // match are dropped. Two outer items each matching three inner ones give six results.
            // inner is a ZLinq ValueEnumerable.
            return ValueEnumerableExtensions.Join((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), inner, outerKeySelector, innerKeySelector, resultSelector);
        }

        /// <summary>Correlates the elements of two sequences based on matching keys. A specified <see cref="System.Collections.Generic.IEqualityComparer{T}"/> is used to compare keys.</summary>
        /// <typeparam name="TOuter">The type of the elements of the first sequence.</typeparam>
        /// <typeparam name="TInner">The type of the elements of the second sequence.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by the key selector functions.</typeparam>
        /// <typeparam name="TResult">The type of the result elements.</typeparam>
        /// <param name="source">The first sequence to join.</param>
        /// <param name="inner">The sequence to join to the first sequence.</param>
        /// <param name="outerKeySelector">A function to extract the join key from each element of the first sequence.</param>
        /// <param name="innerKeySelector">A function to extract the join key from each element of the second sequence.</param>
        /// <param name="resultSelector">A function to create a result element from two matching elements.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that has elements of type <typeparamref name="TResult"/> that are obtained by performing an inner join on two sequences.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="inner"/> or <paramref name="outerKeySelector"/> or <paramref name="innerKeySelector"/> or <paramref name="resultSelector"/> is null.</exception>
        public static ValueEnumerable<Linq.Join<Linq.FromEnumerable<TOuter>, TEnumerator2, TOuter, TInner, TKey, TResult>, TResult> Join<TEnumerator2, TOuter, TInner, TKey, TResult>(this IEnumerable<TOuter> source, ValueEnumerable<TEnumerator2, TInner> inner, Func<TOuter, TKey> outerKeySelector, Func<TInner, TKey> innerKeySelector, Func<TOuter, TInner, TResult> resultSelector, IEqualityComparer<TKey>? comparer)
            where TEnumerator2 : struct, IValueEnumerator<TInner>
        {
            // Inner join with a nullable key comparer. Matches multiply: one outer key equal to
            // two inner keys under the comparer gives two results. Only source gets the eager null
            // check here.
            return ValueEnumerableExtensions.Join((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), inner, outerKeySelector, innerKeySelector, resultSelector, comparer);
        }

        /// <summary>Correlates the elements of two sequences based on matching keys. The default equality comparer is used to compare keys.</summary>
        /// <typeparam name="TOuter">The type of the elements of the first sequence.</typeparam>
        /// <typeparam name="TInner">The type of the elements of the second sequence.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by the key selector functions.</typeparam>
        /// <typeparam name="TResult">The type of the result elements.</typeparam>
        /// <param name="source">The first sequence to join.</param>
        /// <param name="inner">The sequence to join to the first sequence.</param>
        /// <param name="outerKeySelector">A function to extract the join key from each element of the first sequence.</param>
        /// <param name="innerKeySelector">A function to extract the join key from each element of the second sequence.</param>
        /// <param name="resultSelector">A function to create a result element from two matching elements.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that has elements of type <typeparamref name="TResult"/> that are obtained by performing an inner join on two sequences.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="inner"/> or <paramref name="outerKeySelector"/> or <paramref name="innerKeySelector"/> or <paramref name="resultSelector"/> is null.</exception>
        public static ValueEnumerable<Linq.Join<Linq.FromEnumerable<TOuter>, Linq.FromEnumerable<TInner>, TOuter, TInner, TKey, TResult>, TResult> Join<TOuter, TInner, TKey, TResult>(this IEnumerable<TOuter> source, IEnumerable<TInner> inner, Func<TOuter, TKey> outerKeySelector, Func<TInner, TKey> innerKeySelector, Func<TOuter, TInner, TResult> resultSelector)
        {
            // Inner join with inner as a plain IEnumerable. Customers 1, 2 joined to orders of
            // customer 1 give results for customer 1 only; customer 2 is absent. Use LeftJoin to
            // keep it.
            return ValueEnumerableExtensions.Join((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), inner, outerKeySelector, innerKeySelector, resultSelector);
        }

        /// <summary>Correlates the elements of two sequences based on matching keys. A specified <see cref="System.Collections.Generic.IEqualityComparer{T}"/> is used to compare keys.</summary>
        /// <typeparam name="TOuter">The type of the elements of the first sequence.</typeparam>
        /// <typeparam name="TInner">The type of the elements of the second sequence.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by the key selector functions.</typeparam>
        /// <typeparam name="TResult">The type of the result elements.</typeparam>
        /// <param name="source">The first sequence to join.</param>
        /// <param name="inner">The sequence to join to the first sequence.</param>
        /// <param name="outerKeySelector">A function to extract the join key from each element of the first sequence.</param>
        /// <param name="innerKeySelector">A function to extract the join key from each element of the second sequence.</param>
        /// <param name="resultSelector">A function to create a result element from two matching elements.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that has elements of type <typeparamref name="TResult"/> that are obtained by performing an inner join on two sequences.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="inner"/> or <paramref name="outerKeySelector"/> or <paramref name="innerKeySelector"/> or <paramref name="resultSelector"/> is null.</exception>
        public static ValueEnumerable<Linq.Join<Linq.FromEnumerable<TOuter>, Linq.FromEnumerable<TInner>, TOuter, TInner, TKey, TResult>, TResult> Join<TOuter, TInner, TKey, TResult>(this IEnumerable<TOuter> source, IEnumerable<TInner> inner, Func<TOuter, TKey> outerKeySelector, Func<TInner, TKey> innerKeySelector, Func<TOuter, TInner, TResult> resultSelector, IEqualityComparer<TKey>? comparer)
        {
            // Inner join over plain sequences with the given key comparer. All selectors and the
            // comparer are forwarded unchecked. Result order follows the outer sequence.
            return ValueEnumerableExtensions.Join((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), inner, outerKeySelector, innerKeySelector, resultSelector, comparer);
        }

        /// <summary>Returns the last element of a sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The <see cref="System.Collections.Generic.IEnumerable{T}"/> to return the last element of.</param>
        /// <returns>The value at the last position in the source sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException">The source sequence is empty.</exception>
        public static TSource Last<TSource>(this IEnumerable<TSource> source)
        {
            // Returns the final element, so on a plain sequence the whole source is read. An empty
            // source throws InvalidOperationException; use LastOrDefault when empty input is
            // possible.
            return ValueEnumerableExtensions.Last((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Returns the last element of a sequence that satisfies a specified condition.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> to return an element from.</param>
        /// <param name="predicate">A function to test each element for a condition.</param>
        /// <returns>The value at the last position in the source sequence that passes the test in the specified predicate function.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="predicate"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException">No element satisfies the condition in <paramref name="predicate"/>.
        /// -or-
        /// The source sequence is empty.</exception>
        public static TSource Last<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            // Returns the last element passing the predicate, which means every element is tested.
            // For 2, 7, 4, 9 with x => x > 5 the result is 9. It throws if nothing matches.
            return ValueEnumerableExtensions.Last((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), predicate);
        }

        /// <summary>Returns the last element of a sequence, or a default value if the sequence contains no elements.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The <see cref="System.Collections.Generic.IEnumerable{T}"/> to return the last element of.</param>
        /// <returns>default(<typeparamref name="TSource"/>) if the source sequence is empty; otherwise, the last element in the <see cref="System.Collections.Generic.IEnumerable{T}"/>.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public static TSource LastOrDefault<TSource>(this IEnumerable<TSource> source)
        {
            // An empty source gives default(TSource): 0 for int and null for references. A
            // trailing stored null and an empty source look identical to the caller.
            return ValueEnumerableExtensions.LastOrDefault((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Returns the last element of a sequence, or a specified default value if the sequence contains no elements.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The <see cref="System.Collections.Generic.IEnumerable{T}"/> to return the last element of.</param>
        /// <param name="defaultValue">The value to return if the sequence is empty.</param>
        /// <returns>defaultValue if the source sequence is empty; otherwise, the last element in the <see cref="System.Collections.Generic.IEnumerable{T}"/>.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public static TSource LastOrDefault<TSource>(this IEnumerable<TSource> source, TSource defaultValue)
        {
            // defaultValue is returned only for an empty source. For an empty list with
            // defaultValue -1 the result is -1; for 3, 8 it is 8.
            return ValueEnumerableExtensions.LastOrDefault((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), defaultValue);
        }

        /// <summary>Returns the last element of a sequence that satisfies a condition or a default value if no such element is found.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> to return an element from.</param>
        /// <param name="predicate">A function to test each element for a condition.</param>
        /// <returns>default(<typeparamref name="TSource"/>) if the sequence is empty or if no elements pass the test in the predicate function; otherwise, the last element that passes the test in the predicate function.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="predicate"/> is null.</exception>
        public static TSource LastOrDefault<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            // Returns the last match, or default(TSource) when none matches. For 1, 2 with x => x
            // > 5 the int result is 0. All elements are tested.
            return ValueEnumerableExtensions.LastOrDefault((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), predicate);
        }

        /// <summary>Returns the last element of a sequence that satisfies a condition or a default value if no such element is found.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> to return an element from.</param>
        /// <param name="predicate">A function to test each element for a condition.</param>
        /// <param name="defaultValue">The value to return if the sequence is empty or if no elements pass the test in the predicate function.</param>
        /// <returns>default(<typeparamref name="TSource"/>) if the sequence is empty or if no elements pass the test in the predicate function; otherwise, the last element that passes the test in the predicate function.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="predicate"/> is null.</exception>
        public static TSource LastOrDefault<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate, TSource defaultValue)
        {
            // Returns defaultValue when no element matches the predicate. For 1, 2 with x => x > 5
            // and defaultValue -1 the result is -1.
            return ValueEnumerableExtensions.LastOrDefault((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), predicate, defaultValue);
        }

        /// <summary>Correlates the elements of two sequences based based on matching keys, grouping those elements that are on the right side if no match on the left side. The default equality comparer is used to compare keys.</summary>
        /// <typeparam name="TOuter">The type of the elements of the first sequence.</typeparam>
        /// <typeparam name="TInner">The type of the elements of the second sequence.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by the key selector functions.</typeparam>
        /// <typeparam name="TResult">The type of the result elements.</typeparam>
        /// <param name="source">The first sequence to join.</param>
        /// <param name="inner">The sequence to join to the first sequence.</param>
        /// <param name="outerKeySelector">A function to extract the join key from each element of the first sequence.</param>
        /// <param name="innerKeySelector">A function to extract the join key from each element of the second sequence.</param>
        /// <param name="resultSelector">A function to create a result element from two matching elements.</param>
        /// <returns>An enumerable whose elements are of tyhpe <typeparamref name="TResult"/> that are projected from all of the elements of the <paramref name="source"/> sequence and matching elements in <paramref name="inner"/>, or defaults in the right side.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="inner"/> or <paramref name="outerKeySelector"/> or <paramref name="innerKeySelector"/> or <paramref name="resultSelector"/> is null.</exception>
        public static ValueEnumerable<Linq.LeftJoin<Linq.FromEnumerable<TOuter>, TEnumerator2, TOuter, TInner, TKey, TResult>, TResult> LeftJoin<TEnumerator2, TOuter, TInner, TKey, TResult>(this IEnumerable<TOuter> source, ValueEnumerable<TEnumerator2, TInner> inner, Func<TOuter, TKey> outerKeySelector, Func<TInner, TKey> innerKeySelector, Func<TOuter, TInner, TResult> resultSelector)
            where TEnumerator2 : struct, IValueEnumerator<TInner>
        {
            // Every source element appears in the results. Unmatched ones are paired with
            // default(TInner), so resultSelector must handle null for reference types. inner is a
            // ZLinq ValueEnumerable.
            return ValueEnumerableExtensions.LeftJoin((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), inner, outerKeySelector, innerKeySelector, resultSelector);
        }

        /// <summary>Correlates the elements of two sequences based based on matching keys, grouping those elements that are on the right side if no match on the left side. The default equality comparer is used to compare keys.</summary>
        /// <typeparam name="TOuter">The type of the elements of the first sequence.</typeparam>
        /// <typeparam name="TInner">The type of the elements of the second sequence.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by the key selector functions.</typeparam>
        /// <typeparam name="TResult">The type of the result elements.</typeparam>
        /// <param name="source">The first sequence to join.</param>
        /// <param name="inner">The sequence to join to the first sequence.</param>
        /// <param name="outerKeySelector">A function to extract the join key from each element of the first sequence.</param>
        /// <param name="innerKeySelector">A function to extract the join key from each element of the second sequence.</param>
        /// <param name="resultSelector">A function to create a result element from two matching elements.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>An enumerable whose elements are of tyhpe <typeparamref name="TResult"/> that are projected from all of the elements of the <paramref name="source"/> sequence and matching elements in <paramref name="inner"/>, or defaults in the right side.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="inner"/> or <paramref name="outerKeySelector"/> or <paramref name="innerKeySelector"/> or <paramref name="resultSelector"/> is null.</exception>
        public static ValueEnumerable<Linq.LeftJoin<Linq.FromEnumerable<TOuter>, TEnumerator2, TOuter, TInner, TKey, TResult>, TResult> LeftJoin<TEnumerator2, TOuter, TInner, TKey, TResult>(this IEnumerable<TOuter> source, ValueEnumerable<TEnumerator2, TInner> inner, Func<TOuter, TKey> outerKeySelector, Func<TInner, TKey> innerKeySelector, Func<TOuter, TInner, TResult> resultSelector, IEqualityComparer<TKey>? comparer)
            where TEnumerator2 : struct, IValueEnumerator<TInner>
        {
            // Left join with a nullable key comparer. An outer element with two matching inner
            // elements yields two results; one with none yields one result with default(TInner).
            // Only source is checked for null.
            return ValueEnumerableExtensions.LeftJoin((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), inner, outerKeySelector, innerKeySelector, resultSelector, comparer);
        }

        /// <summary>Correlates the elements of two sequences based based on matching keys, grouping those elements that are on the right side if no match on the left side. The default equality comparer is used to compare keys.</summary>
        /// <typeparam name="TOuter">The type of the elements of the first sequence.</typeparam>
        /// <typeparam name="TInner">The type of the elements of the second sequence.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by the key selector functions.</typeparam>
        /// <typeparam name="TResult">The type of the result elements.</typeparam>
        /// <param name="source">The first sequence to join.</param>
        /// <param name="inner">The sequence to join to the first sequence.</param>
        /// <param name="outerKeySelector">A function to extract the join key from each element of the first sequence.</param>
        /// <param name="innerKeySelector">A function to extract the join key from each element of the second sequence.</param>
        /// <param name="resultSelector">A function to create a result element from two matching elements.</param>
        /// <returns>An enumerable whose elements are of tyhpe <typeparamref name="TResult"/> that are projected from all of the elements of the <paramref name="source"/> sequence and matching elements in <paramref name="inner"/>, or defaults in the right side.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="inner"/> or <paramref name="outerKeySelector"/> or <paramref name="innerKeySelector"/> or <paramref name="resultSelector"/> is null.</exception>
        public static ValueEnumerable<Linq.LeftJoin<Linq.FromEnumerable<TOuter>, Linq.FromEnumerable<TInner>, TOuter, TInner, TKey, TResult>, TResult> LeftJoin<TOuter, TInner, TKey, TResult>(this IEnumerable<TOuter> source, IEnumerable<TInner> inner, Func<TOuter, TKey> outerKeySelector, Func<TInner, TKey> innerKeySelector, Func<TOuter, TInner, TResult> resultSelector)
        {
            // Left join with inner as a plain IEnumerable. Customers 1, 2 and orders of customer 1
            // only give customer 2 a result whose inner value is the default, null for reference
            // types.
            return ValueEnumerableExtensions.LeftJoin((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), inner, outerKeySelector, innerKeySelector, resultSelector);
        }

        /// <summary>Correlates the elements of two sequences based based on matching keys, grouping those elements that are on the right side if no match on the left side. The default equality comparer is used to compare keys.</summary>
        /// <typeparam name="TOuter">The type of the elements of the first sequence.</typeparam>
        /// <typeparam name="TInner">The type of the elements of the second sequence.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by the key selector functions.</typeparam>
        /// <typeparam name="TResult">The type of the result elements.</typeparam>
        /// <param name="source">The first sequence to join.</param>
        /// <param name="inner">The sequence to join to the first sequence.</param>
        /// <param name="outerKeySelector">A function to extract the join key from each element of the first sequence.</param>
        /// <param name="innerKeySelector">A function to extract the join key from each element of the second sequence.</param>
        /// <param name="resultSelector">A function to create a result element from two matching elements.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>An enumerable whose elements are of tyhpe <typeparamref name="TResult"/> that are projected from all of the elements of the <paramref name="source"/> sequence and matching elements in <paramref name="inner"/>, or defaults in the right side.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="inner"/> or <paramref name="outerKeySelector"/> or <paramref name="innerKeySelector"/> or <paramref name="resultSelector"/> is null.</exception>
        public static ValueEnumerable<Linq.LeftJoin<Linq.FromEnumerable<TOuter>, Linq.FromEnumerable<TInner>, TOuter, TInner, TKey, TResult>, TResult> LeftJoin<TOuter, TInner, TKey, TResult>(this IEnumerable<TOuter> source, IEnumerable<TInner> inner, Func<TOuter, TKey> outerKeySelector, Func<TInner, TKey> innerKeySelector, Func<TOuter, TInner, TResult> resultSelector, IEqualityComparer<TKey>? comparer)
        {
            // Left join over plain sequences with a key comparer. resultSelector still receives
            // default(TInner) for unmatched outer elements, and no selector is null-checked in
            // this wrapper.
            return ValueEnumerableExtensions.LeftJoin((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), inner, outerKeySelector, innerKeySelector, resultSelector, comparer);
        }

        /// <summary>Returns a number that represents how many elements in the specified sequence satisfy a condition.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence that contains elements to be tested and counted.</param>
        /// <returns>A number that represents how many elements in the sequence satisfy the condition in the predicate function.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.OverflowException"><paramref name="source"/> contains too many elements.</exception>
        public static long LongCount<TSource>(this IEnumerable<TSource> source)
        {
            // 64-bit count for sequences that could exceed int.MaxValue, where Count would
            // overflow. For a typical list the value equals Count(), just typed as long.
            return ValueEnumerableExtensions.LongCount((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Returns a number that represents how many elements in the specified sequence satisfy a condition.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence that contains elements to be tested and counted.</param>
        /// <param name="predicate">A function to test each element for a condition.</param>
        /// <returns>A number that represents how many elements in the sequence satisfy the condition in the predicate function.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="predicate"/> is null.</exception>
        /// <exception cref="System.OverflowException"><paramref name="source"/> contains too many elements.</exception>
        public static long LongCount<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            // Counts matching elements into a long. Every element is tested. For 1 to 10 with x =>
            // x > 7 the result is 3L.
            return ValueEnumerableExtensions.LongCount((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), predicate);
        }

        /// <summary>Returns the maximum value in a generic sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TResult">The type of the value returned by <paramref name="selector"/>.</typeparam>
        /// <param name="source">A sequence of values to determine the maximum value of.</param>
        /// <param name="selector">A transform function to apply to each element.</param>
        /// <returns>The maximum value in the sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="selector"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException"><paramref name="source"/> contains no elements.</exception>
        public static TResult Max<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector)
        {
            // Returns the largest projected value, not the element that produced it. For words
            // "a", "abc" with w => w.Length the result is 3. Use MaxBy to get the element itself.
            return ValueEnumerableExtensions.Max((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), selector);
        }

        /// <summary>Returns the maximum value in a generic sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence of values to determine the maximum value of.</param>
        /// <returns>The maximum value in the sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException"><paramref name="source"/> contains no elements.</exception>
        public static TSource Max<TSource>(this IEnumerable<TSource> source)
        {
            // Uses the default ordering of TSource. An empty source throws
            // InvalidOperationException, per the tag above. For 3, 9, 4 the result is 9.
            return ValueEnumerableExtensions.Max((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Returns the maximum value in a generic sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence of values to determine the maximum value of.</param>
        /// <param name="comparer">A function to compare values.</param>
        /// <returns>The maximum value in the sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException"><paramref name="source"/> contains no elements.</exception>
        public static TSource Max<TSource>(this IEnumerable<TSource> source, IComparer<TSource>? comparer)
        {
            // The nullable comparer decides the ordering and is passed on unchanged. With a
            // reverse comparer, the "maximum" of 3, 9, 4 is 3.
            return ValueEnumerableExtensions.Max((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), comparer);
        }

        /// <summary>Returns the elements in a sequence that have the maximum key value according to a specified key selector function.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector"/>.</typeparam>
        /// <returns>The maximum value in the sequence; otherwise, null.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException"><paramref name="source"/> contains no elements.</exception>
        public static TSource MaxBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            // Returns the element with the largest key, not the key. For people aged 30 and 45 it
            // returns the 45-year-old person. The return type is a single TSource.
            return ValueEnumerableExtensions.MaxBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector);
        }

        /// <summary>Returns the elements in a sequence that have the maximum key value according to a specified key selector function.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector"/>.</typeparam>
        /// <returns>The maximum value in the sequence; otherwise, null.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException"><paramref name="source"/> contains no elements.</exception>
        public static TSource MaxBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IComparer<TKey>? comparer)
        {
            // Same as MaxBy, but keys are ordered with the nullable comparer. A reverse comparer
            // returns the element with the smallest key. keySelector and comparer reach ZLinq
            // without a null check.
            return ValueEnumerableExtensions.MaxBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, comparer);
        }

        /// <summary>Returns the minimum value in a generic sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TResult">The type of the value returned by <paramref name="selector"/>.</typeparam>
        /// <param name="source">A sequence of values to determine the minimum value of.</param>
        /// <param name="selector">A transform function to apply to each element.</param>
        /// <returns>The minimum value in the sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="selector"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException"><paramref name="source"/> contains no elements.</exception>
        public static TResult Min<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector)
        {
            // Returns the smallest projected value, not the element. For words "ab", "abcd" with w
            // => w.Length the result is 2. An empty source throws.
            return ValueEnumerableExtensions.Min((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), selector);
        }

        /// <summary>Returns the minimum value in a generic sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence of values to determine the minimum value of.</param>
        /// <returns>The minimum value in the sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException"><paramref name="source"/> contains no elements.</exception>
        public static TSource Min<TSource>(this IEnumerable<TSource> source)
        {
            // Uses the default ordering of TSource. For 3, 9, 4 the result is 3. An empty source
            // throws InvalidOperationException, per the tag above.
            return ValueEnumerableExtensions.Min((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Returns the minimum value in a generic sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence of values to determine the minimum value of.</param>
        /// <param name="comparer">A function to compare values.</param>
        /// <returns>The minimum value in the sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException"><paramref name="source"/> contains no elements.</exception>
        public static TSource Min<TSource>(this IEnumerable<TSource> source, IComparer<TSource>? comparer)
        {
            // The nullable comparer defines the ordering. A case-insensitive string comparer makes
            // "apple" and "Apple" tie, so which of the two is returned depends on ZLinq.
            return ValueEnumerableExtensions.Min((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), comparer);
        }

        /// <summary>Returns the elements in a sequence that have the minimum key value according to a specified key selector function.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector"/>.</typeparam>
        /// <returns>The minimum value in the sequence; otherwise, null.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException"><paramref name="source"/> contains no elements.</exception>
        public static TSource MinBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            // Returns the element whose key is smallest. For items priced 5 and 2 it returns the
            // item priced 2, not the number 2.
            return ValueEnumerableExtensions.MinBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector);
        }

        /// <summary>Returns the elements in a sequence that have the minimum key value according to a specified key selector function.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector"/>.</typeparam>
        /// <returns>The minimum value in the sequence; otherwise, null.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException"><paramref name="source"/> contains no elements.</exception>
        public static TSource MinBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IComparer<TKey>? comparer)
        {
            // Smallest-key element with a custom key comparer. A reverse comparer returns the
            // element with the largest key instead. Only source is null-checked.
            return ValueEnumerableExtensions.MinBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, comparer);
        }

        /// <summary>Sorts the elements of a sequence in ascending order.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence of values to order.</param>
        /// <returns>An <see cref="System.Linq.IOrderedEnumerable{TElement}"/> whose elements are sorted.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public static ValueEnumerable<Linq.OrderBy<Linq.FromEnumerable<TSource>, TSource, TSource>, TSource> Order<TSource>(this IEnumerable<TSource> source)
        {
            // Sorts the elements themselves in ascending default order: 3, 1, 2 becomes 1, 2, 3.
            // The declared return is a ZLinq OrderBy pipeline, not System.Linq.IOrderedEnumerable,
            // whatever the summary says.
            return ValueEnumerableExtensions.Order((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Sorts the elements of a sequence in ascending order.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence of values to order.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IComparer{T}"/> to compare elements.</param>
        /// <returns>An <see cref="System.Linq.IOrderedEnumerable{TElement}"/> whose elements are sorted according to a comparer.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public static ValueEnumerable<Linq.OrderBy<Linq.FromEnumerable<TSource>, TSource, TSource>, TSource> Order<TSource>(this IEnumerable<TSource> source, IComparer<TSource>? comparer)
        {
            // Ascending sort using the nullable comparer. A case-insensitive comparer sorts "b",
            // "A", "c" as A, b, c. Only source is checked for null.
            return ValueEnumerableExtensions.Order((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), comparer);
        }

        /// <summary>Sorts the elements of a sequence in descending order.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence of values to order.</param>
        /// <returns>An <see cref="System.Linq.IOrderedEnumerable{TElement}"/> whose elements are sorted in descending order.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public static ValueEnumerable<Linq.OrderBy<Linq.FromEnumerable<TSource>, TSource, TSource>, TSource> OrderDescending<TSource>(this IEnumerable<TSource> source)
        {
            // Descending default order: 3, 1, 2 becomes 3, 2, 1. It returns the same OrderBy
            // pipeline type as the ascending variant.
            return ValueEnumerableExtensions.OrderDescending((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Sorts the elements of a sequence in descending order.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence of values to order.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IComparer{T}"/> to compare elements.</param>
        /// <returns>An <see cref="System.Linq.IOrderedEnumerable{TElement}"/> whose elements are sorted in descending order according to a comparer.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public static ValueEnumerable<Linq.OrderBy<Linq.FromEnumerable<TSource>, TSource, TSource>, TSource> OrderDescending<TSource>(this IEnumerable<TSource> source, IComparer<TSource>? comparer)
        {
            // Descending sort with the given comparer. A comparer already written in reverse order
            // is reversed again, giving ascending output.
            return ValueEnumerableExtensions.OrderDescending((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), comparer);
        }

        /// <summary>Sorts the elements of a sequence in ascending order according to a key.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector"/>.</typeparam>
        /// <param name="source">A sequence of values to order.</param>
        /// <param name="keySelector">A function to extract a key from an element.</param>
        /// <returns>An <see cref="System.Linq.IOrderedEnumerable{TElement}"/> whose elements are sorted according to a key.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> is null.</exception>
        public static ValueEnumerable<Linq.OrderBy<Linq.FromEnumerable<TSource>, TSource, TKey>, TSource> OrderBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            // Sorts by the extracted key in ascending order. People aged 40, 25, 31 come out 25,
            // 31, 40. keySelector is forwarded without a null check.
            return ValueEnumerableExtensions.OrderBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector);
        }

        /// <summary>Sorts the elements of a sequence in ascending order by using a specified comparer.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector"/>.</typeparam>
        /// <param name="source">A sequence of values to order.</param>
        /// <param name="keySelector">A function to extract a key from an element.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IComparer{T}"/> to compare keys.</param>
        /// <returns>An <see cref="System.Linq.IOrderedEnumerable{TElement}"/> whose elements are sorted according to a key.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> is null.</exception>
        public static ValueEnumerable<Linq.OrderBy<Linq.FromEnumerable<TSource>, TSource, TKey>, TSource> OrderBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IComparer<TKey>? comparer)
        {
            // Ascending key sort with a nullable key comparer. Sorting by name with a
            // case-insensitive comparer places "alice" before "Bob".
            return ValueEnumerableExtensions.OrderBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, comparer);
        }

        /// <summary>Sorts the elements of a sequence in descending order according to a key.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector"/>.</typeparam>
        /// <param name="source">A sequence of values to order.</param>
        /// <param name="keySelector">A function to extract a key from an element.</param>
        /// <returns>An <see cref="System.Linq.IOrderedEnumerable{TElement}"/> whose elements are sorted descending according to a key.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> is null.</exception>
        public static ValueEnumerable<Linq.OrderBy<Linq.FromEnumerable<TSource>, TSource, TKey>, TSource> OrderByDescending<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            // Descending sort by key. Scores 50, 90, 70 come out 90, 70, 50. The pipeline type is
            // shared with OrderBy, so later ZLinq operators see the same shape.
            return ValueEnumerableExtensions.OrderByDescending((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector);
        }

        /// <summary>Sorts the elements of a sequence in descending order by using a specified comparer.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector"/>.</typeparam>
        /// <param name="source">A sequence of values to order.</param>
        /// <param name="keySelector">A function to extract a key from an element.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IComparer{T}"/> to compare keys.</param>
        /// <returns>An <see cref="System.Linq.IOrderedEnumerable{TElement}"/> whose elements are sorted descending according to a key.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="keySelector"/> is null.</exception>
        public static ValueEnumerable<Linq.OrderBy<Linq.FromEnumerable<TSource>, TSource, TKey>, TSource> OrderByDescending<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IComparer<TKey>? comparer)
        {
            // Descending key sort using comparer. The comparer decides the base order and the
            // result reverses it. Only source gets the eager null check.
            return ValueEnumerableExtensions.OrderByDescending((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, comparer);
        }

        /// <summary>Prepend a value to the beggining of the sequence.</summary>
        /// <param name="source">A sequence of values.</param>
        /// <param name="element">The value to prepend to <paramref name="source"/>.</param>
        /// <returns>A new enumerable.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public static ValueEnumerable<Linq.Prepend<Linq.FromEnumerable<TSource>, TSource>, TSource> Prepend<TSource>(this IEnumerable<TSource> source, TSource element)
        {
            // Adds element in front without changing source. For 2, 3 with element 1 the pipeline
            // yields 1, 2, 3. A null source throws at this call, not when the result is read.
            return ValueEnumerableExtensions.Prepend((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), element);
        }

        /// <summary>Inverts the order of the elements in a sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence of values to reverse.</param>
        /// <returns>A sequence whose elements correspond to those of the input sequence in reverse order.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public static ValueEnumerable<Linq.Reverse<Linq.FromEnumerable<TSource>, TSource>, TSource> Reverse<TSource>(this IEnumerable<TSource> source)
        {
            // The source is read in reverse: 1, 2, 3 yields 3, 2, 1. Because the first output is
            // the last input, the whole source must be read before anything is produced.
            return ValueEnumerableExtensions.Reverse((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Correlates the elements of two sequences based based on matching keys, grouping those elements that are on the left side if no match on the right side. The default equality comparer is used to compare keys.</summary>
        /// <typeparam name="TOuter">The type of the elements of the first sequence.</typeparam>
        /// <typeparam name="TInner">The type of the elements of the second sequence.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by the key selector functions.</typeparam>
        /// <typeparam name="TResult">The type of the result elements.</typeparam>
        /// <param name="source">The first sequence to join.</param>
        /// <param name="inner">The sequence to join to the first sequence.</param>
        /// <param name="outerKeySelector">A function to extract the join key from each element of the first sequence.</param>
        /// <param name="innerKeySelector">A function to extract the join key from each element of the second sequence.</param>
        /// <param name="resultSelector">A function to create a result element from two matching elements.</param>
        /// <returns>An enumerable whose elements are of tyhpe <typeparamref name="TResult"/> that are projected from all of the elements of the <paramref name="inner"/> sequence and matching elements in <paramref name="source"/>, or defaults in the left side.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="inner"/> or <paramref name="outerKeySelector"/> or <paramref name="innerKeySelector"/> or <paramref name="resultSelector"/> is null.</exception>
        public static ValueEnumerable<Linq.RightJoin<Linq.FromEnumerable<TOuter>, TEnumerator2, TOuter, TInner, TKey, TResult>, TResult> RightJoin<TEnumerator2, TOuter, TInner, TKey, TResult>(this IEnumerable<TOuter> source, ValueEnumerable<TEnumerator2, TInner> inner, Func<TOuter, TKey> outerKeySelector, Func<TInner, TKey> innerKeySelector, Func<TOuter, TInner, TResult> resultSelector)
            where TEnumerator2 : struct, IValueEnumerator<TInner>
        {
            // Mirror of LeftJoin: every inner element appears, and those with no matching outer
            // element receive default(TOuter) in resultSelector. inner is a ZLinq ValueEnumerable.
            return ValueEnumerableExtensions.RightJoin((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), inner, outerKeySelector, innerKeySelector, resultSelector);
        }

        /// <summary>Correlates the elements of two sequences based based on matching keys, grouping those elements that are on the left side if no match on the right side. The default equality comparer is used to compare keys.</summary>
        /// <typeparam name="TOuter">The type of the elements of the first sequence.</typeparam>
        /// <typeparam name="TInner">The type of the elements of the second sequence.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by the key selector functions.</typeparam>
        /// <typeparam name="TResult">The type of the result elements.</typeparam>
        /// <param name="source">The first sequence to join.</param>
        /// <param name="inner">The sequence to join to the first sequence.</param>
        /// <param name="outerKeySelector">A function to extract the join key from each element of the first sequence.</param>
        /// <param name="innerKeySelector">A function to extract the join key from each element of the second sequence.</param>
        /// <param name="resultSelector">A function to create a result element from two matching elements.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>An enumerable whose elements are of tyhpe <typeparamref name="TResult"/> that are projected from all of the elements of the <paramref name="inner"/> sequence and matching elements in <paramref name="source"/>, or defaults in the left side.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="inner"/> or <paramref name="outerKeySelector"/> or <paramref name="innerKeySelector"/> or <paramref name="resultSelector"/> is null.</exception>
        public static ValueEnumerable<Linq.RightJoin<Linq.FromEnumerable<TOuter>, TEnumerator2, TOuter, TInner, TKey, TResult>, TResult> RightJoin<TEnumerator2, TOuter, TInner, TKey, TResult>(this IEnumerable<TOuter> source, ValueEnumerable<TEnumerator2, TInner> inner, Func<TOuter, TKey> outerKeySelector, Func<TInner, TKey> innerKeySelector, Func<TOuter, TInner, TResult> resultSelector, IEqualityComparer<TKey>? comparer)
            where TEnumerator2 : struct, IValueEnumerator<TInner>
        {
            // Right join with a nullable key comparer. Inner elements without a match under
            // comparer are still emitted, paired with default(TOuter), which is null for reference
            // types.
            return ValueEnumerableExtensions.RightJoin((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), inner, outerKeySelector, innerKeySelector, resultSelector, comparer);
        }

        /// <summary>Correlates the elements of two sequences based based on matching keys, grouping those elements that are on the left side if no match on the right side. The default equality comparer is used to compare keys.</summary>
        /// <typeparam name="TOuter">The type of the elements of the first sequence.</typeparam>
        /// <typeparam name="TInner">The type of the elements of the second sequence.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by the key selector functions.</typeparam>
        /// <typeparam name="TResult">The type of the result elements.</typeparam>
        /// <param name="source">The first sequence to join.</param>
        /// <param name="inner">The sequence to join to the first sequence.</param>
        /// <param name="outerKeySelector">A function to extract the join key from each element of the first sequence.</param>
        /// <param name="innerKeySelector">A function to extract the join key from each element of the second sequence.</param>
        /// <param name="resultSelector">A function to create a result element from two matching elements.</param>
        /// <returns>An enumerable whose elements are of tyhpe <typeparamref name="TResult"/> that are projected from all of the elements of the <paramref name="inner"/> sequence and matching elements in <paramref name="source"/>, or defaults in the left side.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="inner"/> or <paramref name="outerKeySelector"/> or <paramref name="innerKeySelector"/> or <paramref name="resultSelector"/> is null.</exception>
        public static ValueEnumerable<Linq.RightJoin<Linq.FromEnumerable<TOuter>, Linq.FromEnumerable<TInner>, TOuter, TInner, TKey, TResult>, TResult> RightJoin<TOuter, TInner, TKey, TResult>(this IEnumerable<TOuter> source, IEnumerable<TInner> inner, Func<TOuter, TKey> outerKeySelector, Func<TInner, TKey> innerKeySelector, Func<TOuter, TInner, TResult> resultSelector)
        {
            // Right join with a plain IEnumerable inner. Orders for customers 1 and 3 joined to
            // customers 1, 2 give order 3 a null customer in resultSelector.
            return ValueEnumerableExtensions.RightJoin((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), inner, outerKeySelector, innerKeySelector, resultSelector);
        }

        /// <summary>Correlates the elements of two sequences based based on matching keys, grouping those elements that are on the left side if no match on the right side. The default equality comparer is used to compare keys.</summary>
        /// <typeparam name="TOuter">The type of the elements of the first sequence.</typeparam>
        /// <typeparam name="TInner">The type of the elements of the second sequence.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by the key selector functions.</typeparam>
        /// <typeparam name="TResult">The type of the result elements.</typeparam>
        /// <param name="source">The first sequence to join.</param>
        /// <param name="inner">The sequence to join to the first sequence.</param>
        /// <param name="outerKeySelector">A function to extract the join key from each element of the first sequence.</param>
        /// <param name="innerKeySelector">A function to extract the join key from each element of the second sequence.</param>
        /// <param name="resultSelector">A function to create a result element from two matching elements.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>An enumerable whose elements are of tyhpe <typeparamref name="TResult"/> that are projected from all of the elements of the <paramref name="inner"/> sequence and matching elements in <paramref name="source"/>, or defaults in the left side.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="inner"/> or <paramref name="outerKeySelector"/> or <paramref name="innerKeySelector"/> or <paramref name="resultSelector"/> is null.</exception>
        public static ValueEnumerable<Linq.RightJoin<Linq.FromEnumerable<TOuter>, Linq.FromEnumerable<TInner>, TOuter, TInner, TKey, TResult>, TResult> RightJoin<TOuter, TInner, TKey, TResult>(this IEnumerable<TOuter> source, IEnumerable<TInner> inner, Func<TOuter, TKey> outerKeySelector, Func<TInner, TKey> innerKeySelector, Func<TOuter, TInner, TResult> resultSelector, IEqualityComparer<TKey>? comparer)
        {
            // Right join over plain sequences with a key comparer. resultSelector must handle
            // default(TOuter). No selector is null-checked in this wrapper, only source.
            return ValueEnumerableExtensions.RightJoin((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), inner, outerKeySelector, innerKeySelector, resultSelector, comparer);
        }

        /// <summary>Projects each element of a sequence into a new form.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TResult">The type of the value returned by <paramref name="selector"/>.</typeparam>
        /// <param name="source">A sequence of values to invoke a transform function on.</param>
        /// <param name="selector">A transform function to apply to each element.</param>
        /// <returns>A sequence whose elements are the result of invoking the transform function on each element of <paramref name="source"/>.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="selector"/> is null.</exception>
        public static ValueEnumerable<Linq.Select<Linq.FromEnumerable<TSource>, TSource, TResult>, TResult> Select<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector)
        {
            // Projects each element through selector. For 1, 2, 3 with x => x * 10 the pipeline
            // yields 10, 20, 30. A null source throws at this call.
            return ValueEnumerableExtensions.Select((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), selector);
        }

        /// <summary>Projects each element of a sequence into a new form by incorporating the element's index.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TResult">The type of the value returned by <paramref name="selector"/>.</typeparam>
        /// <param name="source">A sequence of values to invoke a transform function on.</param>
        /// <param name="selector">A transform function to apply to each source element; the second parameter of the function represents the index of the source element.</param>
        /// <returns>A sequence whose elements are the result of invoking the transform function on each element of <paramref name="source"/>.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="selector"/> is null.</exception>
        public static ValueEnumerable<Linq.Select2<Linq.FromEnumerable<TSource>, TSource, TResult>, TResult> Select<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, int, TResult> selector)
        {
            // selector also receives the zero-based position. For "a", "b" with (s, i) => s + i
            // the results are "a0" and "b1".
            return ValueEnumerableExtensions.Select((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), selector);
        }

        /// <summary>Projects each element of a sequence to an <see cref="System.Collections.Generic.IEnumerable{T}"/> and flattens the resulting sequences into one sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TResult">The type of the value returned by <paramref name="selector"/>.</typeparam>
        /// <param name="source">A sequence of values to project.</param>
        /// <param name="selector">A transform function to apply to each element.</param>
        /// <returns>A sequence whose elements are the result of invoking the one-to-many transform function on each element of the input sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="selector"/> is null.</exception>
        public static ValueEnumerable<Linq.SelectMany<Linq.FromEnumerable<TSource>, TEnumerator2, TSource, TResult>, TResult> SelectMany<TEnumerator2, TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, ValueEnumerable<TEnumerator2, TResult>> selector)
            where TEnumerator2 : struct, IValueEnumerator<TResult>
        {
            // Flattens inner ZLinq ValueEnumerable sequences returned by selector. Elements 1, 2
            // each expanding to two values give four results, in source order.
            return ValueEnumerableExtensions.SelectMany((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), selector);
        }

        /// <summary>Projects each element of a sequence to an <see cref="System.Collections.Generic.IEnumerable{T}"/> and flattens the resulting sequences into one sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TResult">The type of the value returned by <paramref name="selector"/>.</typeparam>
        /// <param name="source">A sequence of values to project.</param>
        /// <param name="selector">A transform function to apply to each element; the second parameter of the function represents the index of the source element.</param>
        /// <returns>A sequence whose elements are the result of invoking the one-to-many transform function on each element of the input sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="selector"/> is null.</exception>
        public static ValueEnumerable<Linq.SelectMany2<Linq.FromEnumerable<TSource>, TEnumerator2, TSource, TResult>, TResult> SelectMany<TEnumerator2, TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, int, ValueEnumerable<TEnumerator2, TResult>> selector)
            where TEnumerator2 : struct, IValueEnumerator<TResult>
        {
            // The index passed to selector is the position of the source element, not of the
            // flattened output. Elements "x", "y" at 0 and 1 each expand to their own
            // sub-sequence.
            return ValueEnumerableExtensions.SelectMany((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), selector);
        }

        /// <summary>Projects each element of a sequence to an <see cref="System.Collections.Generic.IEnumerable{T}"/>, flattens the resulting sequences into one sequence, and invokes a result selector function on each element therein.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TCollection">The type of the intermediate elements collected by <paramref name="collectionSelector"/>.</typeparam>
        /// <typeparam name="TResult">The type of the value returned by <paramref name="resultSelector"/>.</typeparam>
        /// <param name="source">A sequence of values to project.</param>
        /// <param name="collectionSelector">A transform function to apply to each element of the input sequence.</param>
        /// <param name="resultSelector">A transform function to apply to each element of the intermediate sequence.</param>
        /// <returns>A sequence whose elements are the result of invoking the one-to-many transform function <paramref name="collectionSelector"/> on each element of <paramref name="source"/> and then mapping each of those sequence elements and their corresponding source element to a result element.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="collectionSelector"/> or <paramref name="resultSelector"/> is null.</exception>
        public static ValueEnumerable<Linq.SelectMany3<Linq.FromEnumerable<TSource>, TEnumerator2, TSource, TCollection, TResult>, TResult> SelectMany<TEnumerator2, TSource, TCollection, TResult>(this IEnumerable<TSource> source, Func<TSource, ValueEnumerable<TEnumerator2, TCollection>> collectionSelector, Func<TSource, TCollection, TResult> resultSelector)
            where TEnumerator2 : struct, IValueEnumerator<TCollection>
        {
            // For each inner value, resultSelector gets the originating source element and that
            // value. Customer A with orders 1, 2 yields (A, 1) and (A, 2).
            return ValueEnumerableExtensions.SelectMany((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), collectionSelector, resultSelector);
        }

        /// <summary>Projects each element of a sequence to an <see cref="System.Collections.Generic.IEnumerable{T}"/>, flattens the resulting sequences into one sequence, and invokes a result selector function on each element therein.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TCollection">The type of the intermediate elements collected by <paramref name="collectionSelector"/>.</typeparam>
        /// <typeparam name="TResult">The type of the value returned by <paramref name="resultSelector"/>.</typeparam>
        /// <param name="source">A sequence of values to project.</param>
        /// <param name="collectionSelector">A transform function to apply to each element of the input sequence; the second parameter of the function represents the index of the source element.</param>
        /// <param name="resultSelector">A transform function to apply to each element of the intermediate sequence.</param>
        /// <returns>A sequence whose elements are the result of invoking the one-to-many transform function <paramref name="collectionSelector"/> on each element of <paramref name="source"/> and then mapping each of those sequence elements and their corresponding source element to a result element.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="collectionSelector"/> or <paramref name="resultSelector"/> is null.</exception>
        public static ValueEnumerable<Linq.SelectMany4<Linq.FromEnumerable<TSource>, TEnumerator2, TSource, TCollection, TResult>, TResult> SelectMany<TEnumerator2, TSource, TCollection, TResult>(this IEnumerable<TSource> source, Func<TSource, int, ValueEnumerable<TEnumerator2, TCollection>> collectionSelector, Func<TSource, TCollection, TResult> resultSelector)
            where TEnumerator2 : struct, IValueEnumerator<TCollection>
        {
            // Combines indexed collection selection with result projection. The index refers to
            // the source element only, and resultSelector receives the source element again, not
            // the index.
            return ValueEnumerableExtensions.SelectMany((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), collectionSelector, resultSelector);
        }

        /// <summary>Projects each element of a sequence to an <see cref="System.Collections.Generic.IEnumerable{T}"/> and flattens the resulting sequences into one sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TResult">The type of the value returned by <paramref name="selector"/>.</typeparam>
        /// <param name="source">A sequence of values to project.</param>
        /// <param name="selector">A transform function to apply to each element.</param>
        /// <returns>A sequence whose elements are the result of invoking the one-to-many transform function on each element of the input sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="selector"/> is null.</exception>
        public static ValueEnumerable<Linq.SelectMany<Linq.FromEnumerable<TSource>, TSource, TResult>, TResult> SelectMany<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, IEnumerable<TResult>> selector)
        {
            // Flattens IEnumerable<TResult> sub-sequences. Lists [1, 2] and [3] flatten to 1, 2,
            // 3. An empty sub-list contributes nothing.
            return ValueEnumerableExtensions.SelectMany((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), selector);
        }

        /// <summary>Projects each element of a sequence to an <see cref="System.Collections.Generic.IEnumerable{T}"/> and flattens the resulting sequences into one sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TResult">The type of the value returned by <paramref name="selector"/>.</typeparam>
        /// <param name="source">A sequence of values to project.</param>
        /// <param name="selector">A transform function to apply to each element; the second parameter of the function represents the index of the source element.</param>
        /// <returns>A sequence whose elements are the result of invoking the one-to-many transform function on each element of the input sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="selector"/> is null.</exception>
        public static ValueEnumerable<Linq.SelectMany2<Linq.FromEnumerable<TSource>, TSource, TResult>, TResult> SelectMany<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, int, IEnumerable<TResult>> selector)
        {
            // Indexed flattening over plain IEnumerable results. The int is the source element's
            // zero-based position, so for three sources it takes 0, 1 and 2 whatever each expands
            // to.
            return ValueEnumerableExtensions.SelectMany((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), selector);
        }

        /// <summary>Projects each element of a sequence to an <see cref="System.Collections.Generic.IEnumerable{T}"/>, flattens the resulting sequences into one sequence, and invokes a result selector function on each element therein.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TCollection">The type of the intermediate elements collected by <paramref name="collectionSelector"/>.</typeparam>
        /// <typeparam name="TResult">The type of the value returned by <paramref name="resultSelector"/>.</typeparam>
        /// <param name="source">A sequence of values to project.</param>
        /// <param name="collectionSelector">A transform function to apply to each element of the input sequence.</param>
        /// <param name="resultSelector">A transform function to apply to each element of the intermediate sequence.</param>
        /// <returns>A sequence whose elements are the result of invoking the one-to-many transform function <paramref name="collectionSelector"/> on each element of <paramref name="source"/> and then mapping each of those sequence elements and their corresponding source element to a result element.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="collectionSelector"/> or <paramref name="resultSelector"/> is null.</exception>
        public static ValueEnumerable<Linq.SelectMany3<Linq.FromEnumerable<TSource>, TSource, TCollection, TResult>, TResult> SelectMany<TSource, TCollection, TResult>(this IEnumerable<TSource> source, Func<TSource, IEnumerable<TCollection>> collectionSelector, Func<TSource, TCollection, TResult> resultSelector)
        {
            // Plain-enumerable version pairing each source element with each of its collection
            // items through resultSelector. Two customers with 2 and 0 orders give two results.
            return ValueEnumerableExtensions.SelectMany((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), collectionSelector, resultSelector);
        }

        /// <summary>Projects each element of a sequence to an <see cref="System.Collections.Generic.IEnumerable{T}"/>, flattens the resulting sequences into one sequence, and invokes a result selector function on each element therein.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TCollection">The type of the intermediate elements collected by <paramref name="collectionSelector"/>.</typeparam>
        /// <typeparam name="TResult">The type of the value returned by <paramref name="resultSelector"/>.</typeparam>
        /// <param name="source">A sequence of values to project.</param>
        /// <param name="collectionSelector">A transform function to apply to each element of the input sequence; the second parameter of the function represents the index of the source element.</param>
        /// <param name="resultSelector">A transform function to apply to each element of the intermediate sequence.</param>
        /// <returns>A sequence whose elements are the result of invoking the one-to-many transform function <paramref name="collectionSelector"/> on each element of <paramref name="source"/> and then mapping each of those sequence elements and their corresponding source element to a result element.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="collectionSelector"/> or <paramref name="resultSelector"/> is null.</exception>
        public static ValueEnumerable<Linq.SelectMany4<Linq.FromEnumerable<TSource>, TSource, TCollection, TResult>, TResult> SelectMany<TSource, TCollection, TResult>(this IEnumerable<TSource> source, Func<TSource, int, IEnumerable<TCollection>> collectionSelector, Func<TSource, TCollection, TResult> resultSelector)
        {
            // Indexed plain-enumerable version. A source element whose collection is empty
            // contributes no results, and its index is simply not seen by resultSelector.
            return ValueEnumerableExtensions.SelectMany((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), collectionSelector, resultSelector);
        }

        /// <summary>Determines whether two sequences are equal by comparing the elements by using the default equality comparer for their type.</summary>
        /// <typeparam name="TSource">The type of the elements of the input sequences.</typeparam>
        /// <param name="source">A sequence to compare to <paramref name="second" />.</param>
        /// <param name="second">A sequence to compare to the first sequence.</param>
        /// <returns>true if the two source sequences are of equal length and their corresponding elements are equal according to the default equality comparer for their type; otherwise, false.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="second"/> is null.</exception>
        public static bool SequenceEqual<TSource>(this IEnumerable<TSource> source, IEnumerable<TSource> second)
        {
            // True only when both sequences have equal length and equal elements in the same
            // order. 1, 2 versus 2, 1 is false, and 1, 2 versus 1, 2, 3 is false.
            return ValueEnumerableExtensions.SequenceEqual((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second);
        }

        /// <summary>Determines whether two sequences are equal by using the default equality comparer to compare elements.</summary>
        /// <typeparam name="TSource">The type of the elements of the input sequences.</typeparam>
        /// <param name="source">A sequence to compare to <paramref name="second" />.</param>
        /// <param name="second">A sequence to compare to the first sequence.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to use to compare elements.</param>
        /// <returns>true if the two source sequences are of equal length and their corresponding elements are equal according to the default equality comparer for their type; otherwise, false.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="second"/> is null.</exception>
        public static bool SequenceEqual<TSource>(this IEnumerable<TSource> source, IEnumerable<TSource> second, IEqualityComparer<TSource>? comparer)
        {
            // Element-wise comparison using the nullable comparer. "A", "b" equals "a", "B" under
            // a case-insensitive comparer. Only source is checked for null.
            return ValueEnumerableExtensions.SequenceEqual((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, comparer);
        }

        /// <summary>Determines whether two sequences are equal by comparing the elements by using the default equality comparer for their type.</summary>
        /// <typeparam name="TSource">The type of the elements of the input sequences.</typeparam>
        /// <param name="source">A sequence to compare to <paramref name="second" />.</param>
        /// <param name="second">A sequence to compare to the first sequence.</param>
        /// <returns>true if the two source sequences are of equal length and their corresponding elements are equal according to the default equality comparer for their type; otherwise, false.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="second"/> is null.</exception>
        public static bool SequenceEqual<TEnumerator2, TSource>(this IEnumerable<TSource> source, ValueEnumerable<TEnumerator2, TSource> second)
            where TEnumerator2 : struct, IValueEnumerator<TSource>
        {
            // Compares source with a ZLinq ValueEnumerable second. Order matters: 1, 2, 3 against
            // 1, 2, 3 is true, and against 3, 2, 1 is false.
            return ValueEnumerableExtensions.SequenceEqual((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second);
        }

        /// <summary>Determines whether two sequences are equal by using the default equality comparer to compare elements.</summary>
        /// <typeparam name="TSource">The type of the elements of the input sequences.</typeparam>
        /// <param name="source">A sequence to compare to <paramref name="second" />.</param>
        /// <param name="second">A sequence to compare to the first sequence.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to use to compare elements.</param>
        /// <returns>true if the two source sequences are of equal length and their corresponding elements are equal according to the default equality comparer for their type; otherwise, false.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="second"/> is null.</exception>
        public static bool SequenceEqual<TEnumerator2, TSource>(this IEnumerable<TSource> source, ValueEnumerable<TEnumerator2, TSource> second, IEqualityComparer<TSource>? comparer)
            where TEnumerator2 : struct, IValueEnumerator<TSource>
        {
            // Order-sensitive comparison against a ZLinq sequence with a custom comparer. Lengths
            // must match before the comparer can make the result true.
            return ValueEnumerableExtensions.SequenceEqual((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, comparer);
        }

        /// <summary>Shuffles the elements of a sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence of values to shuffle.</param>
        /// <returns>Sequence shuffled.</returns>
        public static ValueEnumerable<Linq.Shuffle<Linq.FromEnumerable<TSource>, TSource>, TSource> Shuffle<TSource>(this IEnumerable<TSource> source)
        {
            // Returns the source elements in a random order. Where the randomness comes from is
            // decided inside ZLinq, and this wrapper takes no seed or random source.
            return ValueEnumerableExtensions.Shuffle((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Returns the only element of a sequence, and throws an exception if there is not exactly one element in the sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> to return the single element of.</param>
        /// <returns>The single element of the input sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException">The input sequence contains more than one element.
        /// -or-
        /// The input sequence is empty.</exception>
        public static TSource Single<TSource>(this IEnumerable<TSource> source)
        {
            // Requires exactly one element. An empty source and a source with two elements both
            // throw InvalidOperationException. Use SingleOrDefault when zero elements are allowed.
            return ValueEnumerableExtensions.Single((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Returns the only element of a sequence that satisfies a specified condition, and throws an exception if more than one such element exists.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> to return the single element of.</param>
        /// <param name="predicate">A function to test an element for a condition.</param>
        /// <returns>The single element of the input sequence that satisfies a condition.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="predicate"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException">No element satisfies the condition in <paramref name="predicate"/>.
        /// -or-
        /// More than one element satisfies the condition in <paramref name="predicate"/>.
        /// -or-
        /// The source sequence is empty.</exception>
        public static TSource Single<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            // Exactly one element must match. For 1, 6, 8 with x => x > 5 it throws because two
            // match. For 1, 6 it returns 6.
            return ValueEnumerableExtensions.Single((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), predicate);
        }

        /// <summary>Returns the only element of a sequence, or a default value if the sequence is empty; this method throws an exception if there is more than one element in the sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> to return the single element of.</param>
        /// <returns>The single element of the input sequence, or default(<typeparamref name="TSource"/>) if the sequence contains no elements.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException">The input sequence contains more than one element.</exception>
        public static TSource SingleOrDefault<TSource>(this IEnumerable<TSource> source)
        {
            // Zero elements give default(TSource); more than one still throws. So a source of 1, 2
            // throws even though the method name suggests a default result.
            return ValueEnumerableExtensions.SingleOrDefault((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Returns the only element of a sequence, or a specified default value if the sequence is empty; this method throws an exception if there is more than one element in the sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> to return the single element of.</param>
        /// <param name="defaultValue">The value to return if the sequence is empty.</param>
        /// <returns>The single element of the input sequence, or defaultValue if the sequence contains no elements.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException">The input sequence contains more than one element.</exception>
        public static TSource SingleOrDefault<TSource>(this IEnumerable<TSource> source, TSource defaultValue)
        {
            // defaultValue covers only the empty case; two or more elements still throw
            // InvalidOperationException. An empty list with -1 returns -1.
            return ValueEnumerableExtensions.SingleOrDefault((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), defaultValue);
        }

        /// <summary>Returns the only element of a sequence that satisfies a specified condition or a default value if no such element exists; this method throws an exception if more than one element satisfies the condition.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> to return the single element of.</param>
        /// <param name="predicate">A function to test an element for a condition.</param>
        /// <returns>The single element of the input sequence that satisfies the condition, or default(<typeparamref name="TSource"/>) if no such element is found.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="predicate"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException">More than one element satisfies the condition in <paramref name="predicate"/>.</exception>
        public static TSource SingleOrDefault<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            // No match gives default(TSource); two or more matches throw. For 1, 2 with x => x > 5
            // the int result is 0.
            return ValueEnumerableExtensions.SingleOrDefault((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), predicate);
        }

        /// <summary>Returns the only element of a sequence that satisfies a specified condition or a default value if no such element exists; this method throws an exception if more than one element satisfies the condition.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> to return the single element of.</param>
        /// <param name="predicate">A function to test an element for a condition.</param>
        /// <param name="defaultValue">The value to return if the sequence is empty.</param>
        /// <returns>The single element of the input sequence that satisfies the condition, or defaultValue if no such element is found.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="predicate"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException">More than one element satisfies the condition in <paramref name="predicate"/>.</exception>
        public static TSource SingleOrDefault<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate, TSource defaultValue)
        {
            // When nothing matches, defaultValue is returned; multiple matches still throw. For 1,
            // 2 with x => x > 5 and -1 the result is -1.
            return ValueEnumerableExtensions.SingleOrDefault((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), predicate, defaultValue);
        }

        /// <summary>Bypasses a specified number of elements in a sequence and then returns the remaining elements.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> to return elements from.</param>
        /// <param name="count">The number of elements to skip before returning the remaining elements.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that contains elements that occur after the specified index in the input sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public static ValueEnumerable<Linq.Skip<Linq.FromEnumerable<TSource>, TSource>, TSource> Skip<TSource>(this IEnumerable<TSource> source, int count)
        {
            // Drops the first count elements. For 1 to 5 with count 2 the pipeline yields 3, 4, 5;
            // a count larger than the length yields nothing.
            return ValueEnumerableExtensions.Skip((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), count);
        }

        /// <summary>Returns a new enumerable collection that contains the elements from source with the <paramref name="count"/> number of elements of the end of the collection omitted.</summary>
        /// <typeparam name="TSource">The type of the elements of source.</typeparam>
        /// <param name="source">The enumerable collection to return the new collection without the last <paramref name="count"/> elements.</param>
        /// <param name="count">The number of elements of the end of source to omit from the new collection.</param>
        /// <returns>A new enumerable collection that contains the elements from source minus the last n elements.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"><paramref name="count"/> is negative.</exception>
        public static ValueEnumerable<Linq.SkipLast<Linq.FromEnumerable<TSource>, TSource>, TSource> SkipLast<TSource>(this IEnumerable<TSource> source, int count)
        {
            // Drops count elements from the end. For 1 to 5 with count 2 the pipeline yields 1, 2,
            // 3. Reaching the end of source is the only way to know which elements are last.
            return ValueEnumerableExtensions.SkipLast((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), count);
        }

        /// <summary>Bypasses elements in a sequence as long as a specified condition is true and then returns the remaining elements.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> to return elements from.</param>
        /// <param name="predicate">A function to test each element for a condition.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that contains the elements from the input sequence starting at the first element in the linear series that does not pass the test specified by <paramref name="predicate"/>.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="predicate"/> is null.</exception>
        public static ValueEnumerable<Linq.SkipWhile<Linq.FromEnumerable<TSource>, TSource>, TSource> SkipWhile<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            // Skipping stops at the first failing element, and later elements are kept even if
            // they would pass. For 1, 2, 5, 1 with x => x < 3 the result is 5, 1.
            return ValueEnumerableExtensions.SkipWhile((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), predicate);
        }

        /// <summary>Bypasses elements in a sequence as long as a specified condition is true and then returns the remaining elements. The element's index is used in the logic of the predicate function.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> to return elements from.</param>
        /// <param name="predicate">A function to test each element for a condition; the second parameter of the function represents the index of the source element.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that contains the elements from the input sequence starting at the first element in the linear series that does not pass the test specified by <paramref name="predicate"/>.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="predicate"/> is null.</exception>
        public static ValueEnumerable<Linq.SkipWhile2<Linq.FromEnumerable<TSource>, TSource>, TSource> SkipWhile<TSource>(this IEnumerable<TSource> source, Func<TSource, int, bool> predicate)
        {
            // The predicate also receives each element's zero-based position. (x, i) => i < 2 over
            // a, b, c, d skips a and b and yields c, d.
            return ValueEnumerableExtensions.SkipWhile((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), predicate);
        }

        /// <summary>Computes the sum of a sequence of values.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TResult">The type of the value returned by <paramref name="selector"/>.</typeparam>
        /// <param name="source">A sequence of values to calculate the sum of.</param>
        /// <param name="selector">A transform function to apply to each element.</param>
        /// <returns>The sum of the elements in the sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="selector"/> is null.</exception>
        /// <exception cref="System.OverflowException">The sum is larger than <see cref="System.Int64"/>.</exception>
        public static TResult Sum<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector)
            where TResult : struct
        {
            // Projected values are summed as TResult, so an int projection stays an int sum with
            // int's range. The struct constraint is all the compiler checks about which types can
            // be summed.
            return ValueEnumerableExtensions.Sum((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), selector);
        }

        /// <summary>Computes the sum of a sequence of values.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TResult">The type of the value returned by <paramref name="selector"/>.</typeparam>
        /// <param name="source">A sequence of values to calculate the sum of.</param>
        /// <param name="selector">A transform function to apply to each element.</param>
        /// <returns>The sum of the elements in the sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="selector"/> is null.</exception>
        /// <exception cref="System.OverflowException">The sum is larger than <see cref="System.Int64"/>.</exception>
        public static TResult? Sum<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult?> selector)
            where TResult : struct
        {
            // Nullable projections are summed. For 1, null, 2 the total is 3, and the result is
            // declared TResult?.
            return ValueEnumerableExtensions.Sum((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), selector);
        }

        /// <summary>Computes the sum of a sequence of values.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence of values to calculate the sum of.</param>
        /// <returns>The sum of the values in the sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.OverflowException">The sum is larger than <see cref="System.Int64"/>.</exception>
        public static TSource? Sum<TSource>(this IEnumerable<TSource?> source)
            where TSource : struct
        {
            // Sums a sequence of nullable value types. Null entries do not contribute, so 4, null,
            // 6 gives 10.
            return ValueEnumerableExtensions.Sum((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Computes the sum of a sequence of values.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence of values to calculate the sum of.</param>
        /// <returns>The sum of the values in the sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.OverflowException">The sum is larger than <see cref="System.Int64"/>.</exception>
        public static TSource Sum<TSource>(this IEnumerable<TSource> source)
            where TSource : struct
        {
            // The result type equals the element type, so byte or int values can exceed their own
            // range when summed. For 1, 2, 3 of int the result is 6.
            return ValueEnumerableExtensions.Sum((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Returns a specified number of contiguous elements from the start of a sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> to return elements from.</param>
        /// <param name="count">The number of elements to return.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that contains the specified number of elements from the start of the input sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public static ValueEnumerable<Linq.Take<Linq.FromEnumerable<TSource>, TSource>, TSource> Take<TSource>(this IEnumerable<TSource> source, int count)
        {
            // Yields at most count elements from the start. For 1 to 5 with count 3 the result is
            // 1, 2, 3; count 10 yields all five.
            return ValueEnumerableExtensions.Take((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), count);
        }

        /// <summary>Returns a specified range of contiguous elements from a sequence.</summary>
        /// <typeparam name="TSource">The type of the elements of source.</typeparam>
        /// <param name="source">The sequence to return elements from.</param>
        /// <param name="range">The object which signifies start index and end index of the range.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that contains the specified elements from the input sequence.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">start index and/or end index are outside the bounds of source.</exception>
        public static ValueEnumerable<Linq.TakeRange<Linq.FromEnumerable<TSource>, TSource>, TSource> Take<TSource>(this IEnumerable<TSource> source, Range range)
        {
            // A Range can count from either end. 2..^1 over six elements yields positions 2, 3 and
            // 4. Ranges with from-end bounds need the length of source.
            return ValueEnumerableExtensions.Take((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), range);
        }

        /// <summary>
        /// Yields only the final count elements of source, in their original order.
        /// </summary>
        public static ValueEnumerable<Linq.TakeLast<Linq.FromEnumerable<TSource>, TSource>, TSource> TakeLast<TSource>(this IEnumerable<TSource> source, int count)
        {
            // For a, b, c, d with count 2 the pipeline yields c, d. All of source has to be read
            // before the last elements are known, so an endless source never completes.
            return ValueEnumerableExtensions.TakeLast((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), count);
        }

        /// <summary>Returns elements from a sequence as long as a specified condition is true.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence to return elements from.</param>
        /// <param name="predicate">A function to test each element for a condition.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that contains elements from the input sequence that occur before the element at which the test no longer passes.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="predicate"/> is null.</exception>
        public static ValueEnumerable<Linq.TakeWhile<Linq.FromEnumerable<TSource>, TSource>, TSource> TakeWhile<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            // Stops at the first element that fails, even if later ones would pass. For 1, 2, 5, 1
            // with x => x < 3 the result is 1, 2.
            return ValueEnumerableExtensions.TakeWhile((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), predicate);
        }

        /// <summary>Returns elements from a sequence as long as a specified condition is true. The element's index is used in the logic of the predicate function.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence to return elements from.</param>
        /// <param name="predicate">A function to test each element for a condition; the second parameter of the function represents the index of the source element.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that contains elements from the input sequence that occur before the element at which the test no longer passes.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="predicate"/> is null.</exception>
        public static ValueEnumerable<Linq.TakeWhile2<Linq.FromEnumerable<TSource>, TSource>, TSource> TakeWhile<TSource>(this IEnumerable<TSource> source, Func<TSource, int, bool> predicate)
        {
            // The predicate receives the zero-based index. (x, i) => i < 2 over a, b, c yields a
            // and b only.
            return ValueEnumerableExtensions.TakeWhile((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), predicate);
        }

        /// <summary>Create an array from this value type enumerable.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The enumerable to convert into an array.</param>
        /// <returns>The array containing all items yielded by the enumerable.</returns>
        public static TSource[] ToArray<TSource>(this IEnumerable<TSource> source)
        {
            // Materialises the source into a new array sized to the element count. An empty source
            // gives a zero-length array rather than null.
            return ValueEnumerableExtensions.ToArray((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>
        /// Create an array from this value type enumerable.
        /// We can use ArrayPool with this array. Note that ReturnArray extension is used for ArrayPool&lt;T&gt;.Shared.Return.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The enumerable to convert into an array using ArrayPool.</param>
        /// <returns>
        /// A tuple of the rented array and the size used within the array.
        /// The exact contents of the array is represented by the first value.Slice(0, size).
        /// </returns>
        public static (TSource[] Array, int Size) ToArrayPool<TSource>(this IEnumerable<TSource> source)
        {
            // The array is rented, so array.Length can be larger than size. Entries from index
            // size upward are not part of the result and must not be read as data.
            var (array, size) = ValueEnumerableExtensions.ToArrayPool((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
            // Rebuilds the tuple so callers get the named Array and Size fields declared on this
            // method. Returning the array to the pool is left to the caller.
            return (array, size);
        }

        /// <summary>Creates a <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/> from this key-value pair enumerable.</summary>
        /// <typeparam name="TKey">The type of the keys in the dictionary.</typeparam>
        /// <typeparam name="TValue">The type of the values in the dictionary.</typeparam>
        /// <param name="source">The sequence to create dictionary.</param>
        /// <returns>A <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/> that contains values of type TElement selected from the input enumerable.</returns>
        public static Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> source)
            where TKey : notnull
        {
            // Builds a dictionary straight from key-value pairs, taking Key and Value as they are.
            // TKey is constrained to notnull, so null keys are outside the supported contract.
            return ValueEnumerableExtensions.ToDictionary((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Creates a <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/> from this key-value pair enumerable.</summary>
        /// <typeparam name="TKey">The type of the keys in the dictionary.</typeparam>
        /// <typeparam name="TValue">The type of the values in the dictionary.</typeparam>
        /// <param name="source">The sequence to create dictionary.</param>
        /// <param name="comparer">A <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>A <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/> that contains values of type TElement selected from the input enumerable.</returns>
        public static Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> source, IEqualityComparer<TKey>? comparer)
            where TKey : notnull
        {
            // Same as above, but keys are compared with the nullable comparer. With a
            // case-insensitive comparer, "A" and "a" count as one key.
            return ValueEnumerableExtensions.ToDictionary((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), comparer);
        }

        /// <summary>Creates a <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/> from this tuple enumerable.</summary>
        /// <typeparam name="TKey">The type of the keys in the dictionary.</typeparam>
        /// <typeparam name="TValue">The type of the values in the dictionary.</typeparam>
        /// <param name="source">The sequence to create dictionary.</param>
        /// <returns>A <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/> that contains values of type TElement selected from the input enumerable.</returns>
        public static Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(this IEnumerable<(TKey Key, TValue Value)> source)
            where TKey : notnull
        {
            // Builds a dictionary from (Key, Value) tuples. A source of ("a", 1), ("b", 2) gives
            // two entries.
            return ValueEnumerableExtensions.ToDictionary((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Creates a <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/> from this tuple enumerable.</summary>
        /// <typeparam name="TKey">The type of the keys in the dictionary.</typeparam>
        /// <typeparam name="TValue">The type of the values in the dictionary.</typeparam>
        /// <param name="source">The sequence to create dictionary.</param>
        /// <param name="comparer">A <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>A <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/> that contains values of type TElement selected from the input enumerable.</returns>
        public static Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(this IEnumerable<(TKey Key, TValue Value)> source, IEqualityComparer<TKey>? comparer)
            where TKey : notnull
        {
            // Tuple-based dictionary building with a key comparer. The comparer, not TKey's own
            // Equals, decides which tuples collide.
            return ValueEnumerableExtensions.ToDictionary((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), comparer);
        }

        /// <summary>Creates a <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/> from this enumerable according to a specified key selector function.</summary>
        /// <typeparam name="TKey">The type of the keys returned by <paramref name="keySelector"/>.</typeparam>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The sequence to create dictionary.</param>
        /// <param name="keySelector">A function to extract a key from each element.</param>
        /// <returns>A <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/> that contains keys and values.</returns>
        public static Dictionary<TKey, TSource> ToDictionary<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
            where TKey : notnull
        {
            // Each element becomes the value under the key returned by keySelector. Users keyed by
            // id give a Dictionary of id to user.
            return ValueEnumerableExtensions.ToDictionary((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector);
        }

        /// <summary>Creates a <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/> from this enumerable according to specified key selector and element selector functions.</summary>
        /// <typeparam name="TKey">The type of the keys returned by <paramref name="keySelector"/>.</typeparam>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The sequence to create dictionary.</param>
        /// <param name="keySelector">A function to extract a key from each element.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>A <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/> that contains keys and values.</returns>
        public static Dictionary<TKey, TSource> ToDictionary<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IEqualityComparer<TKey>? comparer)
            where TKey : notnull
        {
            // Element-valued dictionary with a nullable key comparer. Keys that are equal under
            // comparer collide even if their own Equals says otherwise.
            return ValueEnumerableExtensions.ToDictionary((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, comparer);
        }

        /// <summary>Creates a <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/> from this enumerable according to specified key selector and element selector functions.</summary>
        /// <typeparam name="TKey">The type of the keys returned by <paramref name="keySelector"/>.</typeparam>
        /// <typeparam name="TElement">The type of the value returned by <paramref name="elementSelector"/>.</typeparam>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The sequence to create dictionary.</param>
        /// <param name="keySelector">A function to extract a key from each element.</param>
        /// <param name="elementSelector">A function to extract a value from each element.</param>
        /// <returns>A <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/> that contains keys and values.</returns>
        public static Dictionary<TKey, TElement> ToDictionary<TSource, TKey, TElement>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, Func<TSource, TElement> elementSelector)
            where TKey : notnull
        {
            // keySelector picks the key and elementSelector the stored value. Users by id to name
            // give entries such as (1, "Ann").
            return ValueEnumerableExtensions.ToDictionary((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, elementSelector);
        }

        /// <summary>Creates a <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/> from this enumerable according to specified key selector and element selector functions.</summary>
        /// <typeparam name="TKey">The type of the keys returned by <paramref name="keySelector"/>.</typeparam>
        /// <typeparam name="TElement">The type of the value returned by <paramref name="elementSelector"/>.</typeparam>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The sequence to create dictionary.</param>
        /// <param name="keySelector">A function to extract a key from each element.</param>
        /// <param name="elementSelector">A function to extract a value from each element.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>A <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/> that contains keys and values.</returns>
        public static Dictionary<TKey, TElement> ToDictionary<TSource, TKey, TElement>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, Func<TSource, TElement> elementSelector, IEqualityComparer<TKey>? comparer)
            where TKey : notnull
        {
            // Projected dictionary with a comparer for keys. Only source is null-checked here;
            // both selectors and the comparer are forwarded unchanged.
            return ValueEnumerableExtensions.ToDictionary((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, elementSelector, comparer);
        }

        /// <summary>Creates a <see cref="System.Collections.Generic.HashSet{T}"/> from an enumerable.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The enumerable to create a <see cref="System.Collections.Generic.HashSet{T}"/> from.</param>
        /// <returns>A <see cref="System.Collections.Generic.HashSet{T}"/> that contains values of type TSource selected from the input sequence.</returns>
        public static HashSet<TSource> ToHashSet<TSource>(this IEnumerable<TSource> source)
        {
            // Duplicates collapse under the default comparer. For 1, 2, 2 the set holds 1 and 2.
            return ValueEnumerableExtensions.ToHashSet((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Creates a <see cref="System.Collections.Generic.HashSet{T}"/> from an enumerable.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The enumerable to create a <see cref="System.Collections.Generic.HashSet{T}"/> from.</param>
        /// <param name="comparer">The equality comparer to use in the creation of <see cref="System.Collections.Generic.HashSet{T}"/>.</param>
        /// <returns>A <see cref="System.Collections.Generic.HashSet{T}"/> that contains values of type TSource selected from the input sequence.</returns>
        public static HashSet<TSource> ToHashSet<TSource>(this IEnumerable<TSource> source, IEqualityComparer<TSource>? comparer)
        {
            // The comparer is passed into the set's creation and is used for later lookups too,
            // not only during the build. A case-insensitive comparer stores "a" and "A" as one
            // entry.
            return ValueEnumerableExtensions.ToHashSet((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), comparer);
        }

        /// <summary>Creates a <see cref="System.Collections.Generic.List{T}"/> from an enumerable.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The enumerable to create a <see cref="System.Collections.Generic.List{T}"/> from.</param>
        /// <returns>A <see cref="System.Collections.Generic.List{T}"/> that contains values of type TSource selected from the input sequence.</returns>
        public static List<TSource> ToList<TSource>(this IEnumerable<TSource> source)
        {
            // Materialises the source into a new List<T>. Later changes to source are not
            // reflected in the returned list.
            return ValueEnumerableExtensions.ToList((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable());
        }

        /// <summary>Creates a <see cref="System.Linq.ILookup{TKey,TValue}"/> from an enumerable according to a specified key selector function.</summary>
        /// <typeparam name="TSource">The type of the source elements.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by keySelector.</typeparam>
        /// <param name="source">The sequence to create a System.Linq.ILookup`2 from.</param>
        /// <param name="keySelector">A function to extract a key from each element.</param>
        /// <returns>A <see cref="System.Linq.ILookup{TKey,TValue}"/> that contains keys and values.</returns>
        public static System.Linq.ILookup<TKey, TSource> ToLookup<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
            where TKey : notnull
        {
            // Unlike a dictionary, a lookup allows many elements per key. For 1, 2, 3 keyed by x %
            // 2 the key 1 holds 1 and 3.
            return ValueEnumerableExtensions.ToLookup((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector);
        }

        /// <summary>Creates a <see cref="System.Linq.ILookup{TKey,TValue}"/> from an enumerable according to a specified key selector function and key comparer.</summary>
        /// <typeparam name="TSource">The type of the source elements.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by keySelector.</typeparam>
        /// <param name="source">The sequence to create a System.Linq.ILookup`2 from.</param>
        /// <param name="keySelector">A function to extract a key from each element.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>A <see cref="System.Linq.ILookup{TKey,TValue}"/> that contains keys and values.</returns>
        public static System.Linq.ILookup<TKey, TSource> ToLookup<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IEqualityComparer<TKey>? comparer)
            where TKey : notnull
        {
            // Lookup built with a custom key comparer. A case-insensitive comparer puts "A" and
            // "a" entries under one key.
            return ValueEnumerableExtensions.ToLookup((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, comparer);
        }

        /// <summary>Creates a <see cref="System.Linq.ILookup{TKey,TValue}"/> from an enumerable according to a specified key selector function and an element selector function.</summary>
        /// <typeparam name="TSource">The type of the source elements.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by keySelector.</typeparam>
        /// <typeparam name="TElement">The type of the element returned by elementSelector.</typeparam>
        /// <param name="source">The sequence to create a System.Linq.ILookup`2 from.</param>
        /// <param name="keySelector">A function to extract a key from each element.</param>
        /// <param name="elementSelector">A function to map each source element to an element in the System.Linq.ILookup`2.</param>
        /// <returns>A <see cref="System.Linq.ILookup{TKey,TValue}"/> that contains keys and values.</returns>
        public static System.Linq.ILookup<TKey, TElement> ToLookup<TSource, TKey, TElement>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, Func<TSource, TElement> elementSelector)
            where TKey : notnull
        {
            // elementSelector decides what each lookup group stores. Orders grouped by customer,
            // selecting amounts, give one list of amounts per customer.
            return ValueEnumerableExtensions.ToLookup((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, elementSelector);
        }

        /// <summary>Creates a <see cref="System.Linq.ILookup{TKey,TValue}"/> from an enumerable according to a specified key selector function, a comparer and an element selector function.</summary>
        /// <typeparam name="TSource">The type of the source elements.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by keySelector.</typeparam>
        /// <typeparam name="TElement">The type of the element returned by elementSelector.</typeparam>
        /// <param name="source">The sequence to create a System.Linq.ILookup`2 from.</param>
        /// <param name="keySelector">A function to extract a key from each element.</param>
        /// <param name="elementSelector">A function to map each source element to an element in the System.Linq.ILookup`2.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>A <see cref="System.Linq.ILookup{TKey,TValue}"/> that contains keys and values.</returns>
        public static System.Linq.ILookup<TKey, TElement> ToLookup<TSource, TKey, TElement>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, Func<TSource, TElement> elementSelector, IEqualityComparer<TKey>? comparer)
            where TKey : notnull
        {
            // Lookup with both selectors and a key comparer. None of the delegates or the comparer
            // is null-checked in this wrapper; only source is.
            return ValueEnumerableExtensions.ToLookup((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), keySelector, elementSelector, comparer);
        }

        /// <summary>Determines whether the sequence is non-enumerated-count collection and it can returns count without enumeration.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">A sequence to check.</param>
        /// <param name="count">When this method returns, contains the count of <paramref name="source"/> if successful, or zero if the method failed to determine the count.</param>
        /// <returns>true if the sequence is non-enumerated-count collection; otherwise, false.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public static bool TryGetNonEnumeratedCount<TSource>(this IEnumerable<TSource> source, out int count)
        {
            // Reports a count only when it is known without enumerating; on false, count is 0 and
            // the caller must count another way. A lazy generator returns false even when it would
            // yield elements.
            return ValueEnumerableExtensions.TryGetNonEnumeratedCount((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), out count);
        }

        /// <summary>Produces the set union of two sequences by using the default equality comparer.</summary>
        /// <typeparam name="TSource">The type of the elements of the input sequences.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements form the first set for the union.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements form the second set for the union.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that contains the elements from both input sequences, excluding duplicates.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="second"/> is null.</exception>
        public static ValueEnumerable<Linq.Union<Linq.FromEnumerable<TSource>, TEnumerator2, TSource>, TSource> Union<TEnumerator2, TSource>(this IEnumerable<TSource> source, ValueEnumerable<TEnumerator2, TSource> second)
            where TEnumerator2 : struct, IValueEnumerator<TSource>
        {
            // Union with a ZLinq ValueEnumerable second. 1, 2 union 2, 3 yields 1, 2, 3, each
            // value once.
            return ValueEnumerableExtensions.Union((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second);
        }

        /// <summary>Produces the set union of two sequences by using a specified <see cref="System.Collections.Generic.IEqualityComparer{T}"/>.</summary>
        /// <typeparam name="TSource">The type of the elements of the input sequences.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements form the first set for the union.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements form the second set for the union.</param>
        /// <param name="comparer">The <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare values.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that contains the elements from both input sequences, excluding duplicates.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="second"/> is null.</exception>
        public static ValueEnumerable<Linq.Union<Linq.FromEnumerable<TSource>, TEnumerator2, TSource>, TSource> Union<TEnumerator2, TSource>(this IEnumerable<TSource> source, ValueEnumerable<TEnumerator2, TSource> second, IEqualityComparer<TSource>? comparer)
            where TEnumerator2 : struct, IValueEnumerator<TSource>
        {
            // Union with a nullable comparer deciding duplicates. "a" in source and "A" in second
            // yield one entry under a case-insensitive comparer.
            return ValueEnumerableExtensions.Union((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, comparer);
        }

        /// <summary>Produces the set union of two sequences by using the default equality comparer.</summary>
        /// <typeparam name="TSource">The type of the elements of the input sequences.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements form the first set for the union.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements form the second set for the union.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that contains the elements from both input sequences, excluding duplicates.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="second"/> is null.</exception>
        public static ValueEnumerable<Linq.Union<Linq.FromEnumerable<TSource>, Linq.FromEnumerable<TSource>, TSource>, TSource> Union<TSource>(this IEnumerable<TSource> source, IEnumerable<TSource> second)
        {
            // Union with a plain IEnumerable second. Duplicates within either sequence are also
            // removed, so 1, 1 union 1 gives 1.
            return ValueEnumerableExtensions.Union((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second);
        }

        /// <summary>Produces the set union of two sequences by using a specified <see cref="System.Collections.Generic.IEqualityComparer{T}"/>.</summary>
        /// <typeparam name="TSource">The type of the elements of the input sequences.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements form the first set for the union.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements form the second set for the union.</param>
        /// <param name="comparer">The <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare values.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that contains the elements from both input sequences, excluding duplicates.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="second"/> is null.</exception>
        public static ValueEnumerable<Linq.Union<Linq.FromEnumerable<TSource>, Linq.FromEnumerable<TSource>, TSource>, TSource> Union<TSource>(this IEnumerable<TSource> source, IEnumerable<TSource> second, IEqualityComparer<TSource>? comparer)
        {
            // Union over plain sequences with a custom comparer. Only source is checked for null;
            // second and comparer go to ZLinq as given.
            return ValueEnumerableExtensions.Union((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, comparer);
        }

        /// <summary>Produces the set union of two sequences according to a specified key selector function.</summary>
        /// <typeparam name="TSource">The type of the elements of the input sequences.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by <paramref name="keySelector"/>.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements, according to a key selector function, form the first set for the union.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements, according to a key selector function, form the second set for the union.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that contains the elements from both input sequences, excluding duplicates.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="second"/> or <paramref name="keySelector"/> is null.</exception>
        public static ValueEnumerable<Linq.UnionBy<Linq.FromEnumerable<TSource>, TEnumerator2, TSource, TKey>, TSource> UnionBy<TEnumerator2, TSource, TKey>(this IEnumerable<TSource> source, ValueEnumerable<TEnumerator2, TSource> second, Func<TSource, TKey> keySelector)
            where TEnumerator2 : struct, IValueEnumerator<TSource>
        {
            // Duplicates are decided by key, so of two elements sharing a key only one appears.
            // Users with ids 1, 2 union users with ids 2, 3 give three users.
            return ValueEnumerableExtensions.UnionBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, keySelector);
        }

        /// <summary>Produces the set union of two sequences according to a specified key selector function.</summary>
        /// <typeparam name="TSource">The type of the elements of the input sequences.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by <paramref name="keySelector"/>.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements, according to a key selector function, form the first set for the union.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements, according to a key selector function, form the second set for the union.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that contains the elements from both input sequences, excluding duplicates.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="second"/> or <paramref name="keySelector"/> is null.</exception>
        public static ValueEnumerable<Linq.UnionBy<Linq.FromEnumerable<TSource>, TEnumerator2, TSource, TKey>, TSource> UnionBy<TEnumerator2, TSource, TKey>(this IEnumerable<TSource> source, ValueEnumerable<TEnumerator2, TSource> second, Func<TSource, TKey> keySelector, IEqualityComparer<TKey>? comparer)
            where TEnumerator2 : struct, IValueEnumerator<TSource>
        {
            // Key-based union with a nullable key comparer. Names "bob" and "Bob" count as one key
            // under a case-insensitive comparer.
            return ValueEnumerableExtensions.UnionBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, keySelector, comparer);
        }

        /// <summary>Produces the set union of two sequences according to a specified key selector function.</summary>
        /// <typeparam name="TSource">The type of the elements of the input sequences.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by <paramref name="keySelector"/>.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements, according to a key selector function, form the first set for the union.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements, according to a key selector function, form the second set for the union.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that contains the elements from both input sequences, excluding duplicates.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="second"/> or <paramref name="keySelector"/> is null.</exception>
        public static ValueEnumerable<Linq.UnionBy<Linq.FromEnumerable<TSource>, Linq.FromEnumerable<TSource>, TSource, TKey>, TSource> UnionBy<TSource, TKey>(this IEnumerable<TSource> source, IEnumerable<TSource> second, Func<TSource, TKey> keySelector)
        {
            // Key-based union with a plain IEnumerable second, whose elements share TSource with
            // source. Only source gets the eager null check.
            return ValueEnumerableExtensions.UnionBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, keySelector);
        }

        /// <summary>Produces the set union of two sequences according to a specified key selector function.</summary>
        /// <typeparam name="TSource">The type of the elements of the input sequences.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by <paramref name="keySelector"/>.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements, according to a key selector function, form the first set for the union.</param>
        /// <param name="second">An <see cref="System.Collections.Generic.IEnumerable{T}"/> whose distinct elements, according to a key selector function, form the second set for the union.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/> to compare keys.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> that contains the elements from both input sequences, excluding duplicates.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="second"/> or <paramref name="keySelector"/> is null.</exception>
        public static ValueEnumerable<Linq.UnionBy<Linq.FromEnumerable<TSource>, Linq.FromEnumerable<TSource>, TSource, TKey>, TSource> UnionBy<TSource, TKey>(this IEnumerable<TSource> source, IEnumerable<TSource> second, Func<TSource, TKey> keySelector, IEqualityComparer<TKey>? comparer)
        {
            // Key-based union over plain sequences with a key comparer. keySelector, second and
            // comparer are passed on unchecked.
            return ValueEnumerableExtensions.UnionBy((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, keySelector, comparer);
        }

        /// <summary>Filters a sequence of values based on a predicate.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> to filter.</param>
        /// <param name="predicate">A function to test each element for a condition.</param>
        /// <returns>An enumerable that contains elements from the input sequence that satisfy the condition.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="predicate"/> is null.</exception>
        public static ValueEnumerable<Linq.Where<Linq.FromEnumerable<TSource>, TSource>, TSource> Where<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            // Keeps the elements for which predicate is true. For 1, 2, 3, 4 with x => x % 2 == 0
            // the pipeline yields 2, 4. A null source throws at this call.
            return ValueEnumerableExtensions.Where((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), predicate);
        }

        /// <summary>Filters a sequence of values based on a predicate. Each element's index is used in the logic of the predicate function.</summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> to filter.</param>
        /// <param name="predicate">A function to test each element for a condition; the second parameter of the function represents the index of the source element.</param>
        /// <returns>enumerable that contains elements from the input sequence that satisfy the condition.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="predicate"/> is null.</exception>
        public static ValueEnumerable<Linq.Where2<Linq.FromEnumerable<TSource>, TSource>, TSource> Where<TSource>(this IEnumerable<TSource> source, Func<TSource, int, bool> predicate)
        {
            // The predicate also receives the element's zero-based position. (x, i) => i % 2 == 0
            // over a, b, c keeps a and c.
            return ValueEnumerableExtensions.Where((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), predicate);
        }

        /// <summary>Produces a sequence of tuples with elements from the two specified sequences.</summary>
        /// <typeparam name="TFirst">The type of the elements of the first input sequence.</typeparam>
        /// <typeparam name="TSecond">The type of the elements of the second input sequence.</typeparam>
        /// <param name="source">The enumerable to merge with the second sequence.</param>
        /// <param name="second">The enumerable to merge with the first sequence.</param>
        /// <returns>An enumerable that contains merged elements of two input sequences.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="second"/> is null.</exception>
        public static ValueEnumerable<Linq.Zip<Linq.FromEnumerable<TFirst>, TEnumerator2, TFirst, TSecond>, (TFirst First, TSecond Second)> Zip<TEnumerator2, TFirst, TSecond>(this IEnumerable<TFirst> source, ValueEnumerable<TEnumerator2, TSecond> second)
            where TEnumerator2 : struct, IValueEnumerator<TSecond>
        {
            // Pairs source with a ZLinq ValueEnumerable second into (First, Second) tuples. For 1,
            // 2 and "a", "b" the tuples are (1, a) and (2, b).
            return ValueEnumerableExtensions.Zip((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second);
        }

        /// <summary>Produces a sequence of tuples with elements from the three specified sequences.</summary>
        /// <typeparam name="TFirst">The type of the elements of the first input sequence.</typeparam>
        /// <typeparam name="TSecond">The type of the elements of the second input sequence.</typeparam>
        /// <typeparam name="TThird">The type of the elements of the third input sequence.</typeparam>
        /// <param name="source">The enumerable to merge with the second and third sequences.</param>
        /// <param name="second">The enumerable to merge with the first and third sequences.</param>
        /// <param name="third">The enumerable to merge with the first and second sequences.</param>
        /// <returns>The enumerable that contains merged elements of three input sequences.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="second"/> is null.</exception>
        public static ValueEnumerable<Linq.Zip<Linq.FromEnumerable<TFirst>, TEnumerator2, TEnumerator3, TFirst, TSecond, TThird>, (TFirst First, TSecond Second, TThird Third)> Zip<TEnumerator2, TEnumerator3, TFirst, TSecond, TThird>(this IEnumerable<TFirst> source, ValueEnumerable<TEnumerator2, TSecond> second, ValueEnumerable<TEnumerator3, TThird> third)
            where TEnumerator2 : struct, IValueEnumerator<TSecond>
            where TEnumerator3 : struct, IValueEnumerator<TThird>
        {
            // Three-way zip into (First, Second, Third) tuples. Only source is checked for null;
            // the two ZLinq sequences are passed on as given.
            return ValueEnumerableExtensions.Zip((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, third);
        }

        /// <summary>Produces a sequence of tuples with elements from the two specified sequences.</summary>
        /// <typeparam name="TFirst">The type of the elements of the first input sequence.</typeparam>
        /// <typeparam name="TSecond">The type of the elements of the second input sequence.</typeparam>
        /// <typeparam name="TResult">The type of the elements of the result sequence.</typeparam>
        /// <param name="source">The enumerable to merge with the second sequence.</param>
        /// <param name="second">The enumerable to merge with the first sequence.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="second"/> is null.</exception>
        public static ValueEnumerable<Linq.Zip<Linq.FromEnumerable<TFirst>, TEnumerator2, TFirst, TSecond, TResult>, TResult> Zip<TEnumerator2, TFirst, TSecond, TResult>(this IEnumerable<TFirst> source, ValueEnumerable<TEnumerator2, TSecond> second, Func<TFirst, TSecond, TResult> resultSelector)
            where TEnumerator2 : struct, IValueEnumerator<TSecond>
        {
            // Combines paired elements with resultSelector instead of building tuples. 1, 2 zipped
            // with 10, 20 using (a, b) => a + b gives 11, 22.
            return ValueEnumerableExtensions.Zip((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, resultSelector);
        }

        /// <summary>Produces a sequence of tuples with elements from the two specified sequences.</summary>
        /// <typeparam name="TFirst">The type of the elements of the first input sequence.</typeparam>
        /// <typeparam name="TSecond">The type of the elements of the second input sequence.</typeparam>
        /// <param name="source">The enumerable to merge with the second sequence.</param>
        /// <param name="second">The enumerable to merge with the first sequence.</param>
        /// <returns>An enumerable that contains merged elements of two input sequences.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="second"/> is null.</exception>
        public static ValueEnumerable<Linq.Zip<Linq.FromEnumerable<TFirst>, Linq.FromEnumerable<TSecond>, TFirst, TSecond>, (TFirst First, TSecond Second)> Zip<TFirst, TSecond>(this IEnumerable<TFirst> source, IEnumerable<TSecond> second)
        {
            // Zip with a plain IEnumerable second, producing (First, Second) tuples. Only source
            // gets the eager null check here.
            return ValueEnumerableExtensions.Zip((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second);
        }

        /// <summary>Produces a sequence of tuples with elements from the three specified sequences.</summary>
        /// <typeparam name="TFirst">The type of the elements of the first input sequence.</typeparam>
        /// <typeparam name="TSecond">The type of the elements of the second input sequence.</typeparam>
        /// <typeparam name="TThird">The type of the elements of the third input sequence.</typeparam>
        /// <param name="source">The enumerable to merge with the second and third sequences.</param>
        /// <param name="second">The enumerable to merge with the first and third sequences.</param>
        /// <param name="third">The enumerable to merge with the first and second sequences.</param>
        /// <returns>An enumerable that contains merged elements of three input sequences.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="second"/> is null.</exception>
        public static ValueEnumerable<Linq.Zip<Linq.FromEnumerable<TFirst>, Linq.FromEnumerable<TSecond>, Linq.FromEnumerable<TThird>, TFirst, TSecond, TThird>, (TFirst First, TSecond Second, TThird Third)> Zip<TFirst, TSecond, TThird>(this IEnumerable<TFirst> source, IEnumerable<TSecond> second, IEnumerable<TThird> third)
        {
            // Three-way zip over plain sequences. 1, 2 with "a", "b" and true, false gives (1, a,
            // true) and (2, b, false).
            return ValueEnumerableExtensions.Zip((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, third);
        }

        /// <summary>Produces a sequence of tuples with elements from the two specified sequences.</summary>
        /// <typeparam name="TFirst">The type of the elements of the first input sequence.</typeparam>
        /// <typeparam name="TSecond">The type of the elements of the second input sequence.</typeparam>
        /// <typeparam name="TResult">The type of the elements of the result sequence.</typeparam>
        /// <param name="source">The enumerable to merge with the second sequence.</param>
        /// <param name="second">The enumerable to merge with the first sequence.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="second"/> is null.</exception>
        public static ValueEnumerable<Linq.Zip<Linq.FromEnumerable<TFirst>, Linq.FromEnumerable<TSecond>, TFirst, TSecond, TResult>, TResult> Zip<TFirst, TSecond, TResult>(this IEnumerable<TFirst> source, IEnumerable<TSecond> second, Func<TFirst, TSecond, TResult> resultSelector)
        {
            // Zip over plain sequences with a result selector. resultSelector receives one element
            // from each sequence at the same position.
            return ValueEnumerableExtensions.Zip((source ?? throw new ArgumentNullException(nameof(source))).AsValueEnumerable(), second, resultSelector);
        }

    /// <summary>
    /// Targets the non-generic System.Collections.IEnumerable, which has no element type, so
    /// elements are first viewed as object.
    /// </summary>
    public static ValueEnumerable<Linq.Cast<Linq.FromEnumerable<object>, object, TResult>, TResult> Cast<TResult>(this System.Collections.IEnumerable source)
    {
        // System.Linq's Cast<object> gives the untyped source a typed view, because
        // AsValueEnumerable needs an IEnumerable<T>. ZLinq's Cast<TResult> then converts each
        // element. A null source is not checked by this method, so the System.Linq call is the
        // first to see it.
        return System.Linq.Enumerable.Cast<object>(source).AsValueEnumerable().Cast<TResult>();
    }

    /// <summary>
    /// Non-generic source variant. Elements not of type TResult are filtered out rather than
    /// causing an exception.
    /// </summary>
    public static ValueEnumerable<Linq.OfType<Linq.FromEnumerable<object>, object, TResult>, TResult> OfType<TResult>(this System.Collections.IEnumerable source)
    {
        // Reuses the object view from System.Linq's Cast<object> and then filters with ZLinq's
        // OfType<TResult>. For 1, "a", 2 with TResult int the result is 1, 2.
        return System.Linq.Enumerable.Cast<object>(source).AsValueEnumerable().OfType<TResult>();
    }
}
