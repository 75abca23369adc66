/*
 * Static node functions that build and reshape sequences: they concatenate lazily, pair
 * neighbouring items, make evenly spaced and seeded random float spreads, and resize arrays and
 * lists. Resizing disposes the elements it drops and fills new slots from an optional factory.
 * DisposeArray and DisposeList release whole collections the same way. Feedback turns an
 * observable into an eagerly connected, replaying stream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VVVV.Core;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Reactive.Subjects;

namespace VVVV.Lib
{
    public static class CollectionNodes
    {
        
        /// <summary>
        /// Lazy, and skips null items, so Cons("a", null, "b", null) yields a, b. For a value type
        /// T the null tests are always false, so all four items come out.
        /// </summary>
        [Node]
        public static IEnumerable<T>Cons<T>(T item1, T item2, T item3, T item4)
        {
            if(item1 != null)
                yield return item1;
            if(item2 != null)
                yield return item2;
            if(item3 != null)
                yield return item3;
            if(item4 != null)
                yield return item4;
        }
        
        /// <summary>
        /// Yields items1, then items2, then items3, and does so lazily. A null sequence throws only
        /// when enumeration reaches it.
        /// </summary>
        [Node]
        public static IEnumerable<T>Conss<T>(IEnumerable<T> items1, IEnumerable<T> items2, IEnumerable<T> items3)
        {
            foreach (var item in items1)
            {
                yield return item;
            }
            foreach (var item in items2)
            {
                yield return item;
            }
            foreach (var item in items3)
            {
                yield return item;
            }
        }
        
        /// <summary>
        /// Offsets the sequence by one: for [1, 2, 3], a = [2, 3] and b = [1, 2], so b[i] and a[i]
        /// are neighbours. Zero or one item gives two empty lists. xs is enumerated twice.
        /// </summary>
        [Node]
        public static void Pairwise<T>(IEnumerable<T> xs, out List<T> a, out List<T> b) {
            a = xs.Skip(1).ToList();
            b = xs.SkipLast(1).ToList();
        }
        
        /// <summary>
        /// Gives Count - 1 results: [1, 2, 4] with (x, y) =&gt; y - x yields 1, 2. An empty list
        /// makes the bound -1, so nothing is yielded. The list is read only when the result is
        /// enumerated.
        /// </summary>
        [Node]
        public static IEnumerable<T> Pairwise<T>(List<T> xs, Func<T, T, T> action)
        {
            for (var i = 0; i < xs.Count - 1; i++)
            {
                yield return action(xs[i], xs[i + 1]);
            }
        }
        
        /// <summary>
        /// Puts one value at the centre of each of count equal cells spanning width. The defaults
        /// give 0.5/2 - 0.5 = -0.25 and 1.5/2 - 0.5 = 0.25. A negative count makes the List
        /// capacity throw.
        /// </summary>
        [Node]
        public static List<float>LinearSpread(float center = 0.0f, float width = 1.0f, int count = 2)
        {
            var result = new List<float>(count);
            for (int i = 0; i < count; i++)
            {
                result.Add(center + (((i + 0.5f) / count) - 0.5f) * width);
            }
            return result;
        }
        
        /// <summary>
        /// Each value lies in [center - width/2, center + width/2), and a fixed seed reproduces the
        /// same list.
        /// </summary>
        [Node]
        public static List<float>RandomSpread(float center = 0.0f, float width = 1.0f, int seed = 0, int count = 2)
        {
            var random = new Random(seed);
            var result = new List<float>(count);
            for (int i = 0; i < count; i++)
            {
                result.Add(center + (float)(random.NextDouble() - 0.5) * width);
            }
            return result;
        }
        
        /// <summary>
        /// Returns the same array when the length already matches. Otherwise it copies the kept
        /// prefix into a new array and disposes the dropped tail, which the old array still
        /// references. It then fills the added slots from elementFactory, or with default(T) when
        /// there is no factory. Growing from 3 to 5 calls the factory twice.
        /// </summary>
        [Node]
        public static T[] Resize<T>(T[] array, int size, Func<T> elementFactory)
        {
            size = System.Math.Max(size, 0);
            if (array.Length != size)
            {
                var newArray = new T[size];
                var numItemsToKeep = System.Math.Min(array.Length, newArray.Length);
                for (int i = 0; i < numItemsToKeep; i++)
                {
                    newArray[i] = array[i];
                }
                for (int i = numItemsToKeep; i < array.Length; i++)
                {
                    (array[i] as IDisposable)?.Dispose();
                }
                if (elementFactory != null)
                {
                    for (int i = numItemsToKeep; i < newArray.Length; i++)
                    {
                        newArray[i] = elementFactory();
                    }
                }
                else
                {
                    for (int i = numItemsToKeep; i < newArray.Length; i++)
                    {
                        newArray[i] = default(T);
                    }
                }
                return newArray;
            }
            return array;
        }
        
        /// <summary>
        /// Resizes in place and returns the same list, disposing items before RemoveRange takes
        /// them out. Going from a count of 4 to a size of 1 disposes and removes three items.
        /// </summary>
        [Node]
        public static List<T> ResizeList<T>(List<T> list, int size, Func<T> elementFactory)
        {
            size = System.Math.Max(size, 0);
            if (list.Count != size)
            {
                var numItemsToKeep = System.Math.Min(list.Count, size);
                for (int i = numItemsToKeep; i < list.Count; i++)
                {
                    (list[i] as IDisposable)?.Dispose();
                }
                var numItemsToRemove = list.Count - numItemsToKeep;
                if (numItemsToRemove > 0)
                {
                    list.RemoveRange(numItemsToKeep, numItemsToRemove);
                }
                if (elementFactory != null)
                {
                    for (int i = numItemsToKeep; i < size; i++)
                    {
                        list.Add(elementFactory());
                    }
                }
                else
                {
                    for (int i = numItemsToKeep; i < size; i++)
                    {
                        list.Add(default(T));
                    }
                }
            }
            return list;
        }
        
        /// <summary>
        /// A null array is ignored, as are null or non-disposable elements.
        /// </summary>
        public static void DisposeArray<T>(T[] array)
        {
            if (array != null)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    (array[i] as IDisposable)?.Dispose();
                }
            }
        }
        
        public static void DisposeList<T>(List<T> list)
        {
            if (list != null)
            {
                foreach (var item in list)
                {
                    (item as IDisposable)?.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Replay is connected at once, so the source is subscribed when Feedback is called, and
        /// each subscriber first receives up to bufferSize of the latest values. Each subscription
        /// also disposes sharedConnection itself, so the connection ends once any subscriber has
        /// left and every outstanding subscription has been disposed.
        /// </summary>
        [Node]
        public static IObservable<T> Feedback<T>(this IObservable<T> source, int bufferSize = 1)
        {
            var bufferedSource = source.Replay(bufferSize);
            var connection = bufferedSource.Connect();
            var sharedConnection = new RefCountDisposable(connection);
            return Observable.Create<T>(o =>
            {
                var subscription = bufferedSource.Subscribe(o);
                var subscribed = sharedConnection.GetDisposable();
                return new CompositeDisposable(subscription, subscribed, sharedConnection);
            });
        }
    }
}
