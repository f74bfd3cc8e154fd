/*
 * Shared helpers and item bags. ColorMixer turns a set of colours into curves, takes the n-th root
 * of each, multiplies them sample by sample and converts the product back to a colour. The
 * screen-rect helper maps the screen corners into a RectTransform's local space, and the index
 * helpers do linear searches. OrganizedBag repeats its items in insertion order, while ShuffleBag
 * hands out each stored item once per round in random order.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

namespace BelreTix.Utility
{
    public static class Utility
    {
        public static Color ColorMixer(HashSet<Color> inputs)
        {
            /// Mixing ratio = 1/n, Use the geometric mean: new curve[i] = old curve[i]^(1/n) for n mixing colors.
            /// Use the product: new curve = curve1 * curve2 for 2 mixing colors
            /// Use the product of the geometric means for n mixing colors
            /// Start with curve = w (white = (1,1,...,1)^T)
            /// Loop through vector list and matrix multiple them together.

            ReflectanceCurve[] temp = new ReflectanceCurve[inputs.Count];
            // With an empty set the loop never runs, and the plain white curve is converted back
            // to a colour.
            ReflectanceCurve result = new ReflectanceCurve();
            result.SetWhite();

            // The set has no indexer, so one enumerator is advanced in step with the slot index.
            // The loop runs Count times, so each MoveNext lands on an element.
            var e = inputs.GetEnumerator();
            for (int i = 0; i < temp.Length; i++)
            {
                temp[i] = new ReflectanceCurve();
                e.MoveNext();
                // Colours are converted to linear space before the curve conversion.
                temp[i].SetRGB(e.Current.linear);
                // Rooting each curve by the number of inputs and then multiplying gives the
                // per-sample geometric mean. For two inputs with samples 0.64 and 0.25, the result
                // is 0.8 times 0.5, which is 0.4.
                temp[i].Curve = Math.MPow(temp[i].Curve, 1d / temp.Length);
                result.Curve = Math.VMult(result.Curve, temp[i].Curve);
            }

            return result.GetRGB();
        }

        public static Rect GetScreenInLocal(RectTransform localRect, Camera camera)
        {
            Vector2 localLowerLeft;
            Vector2 localUpperRight;

            // Screen point (0,0) is the bottom-left screen corner; the out value is that corner
            // expressed in localRect's space.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(localRect, new Vector2(0, 0), camera, out localLowerLeft);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(localRect, new Vector2(Screen.width, Screen.height), camera, out localUpperRight);

            Vector2 localSize;
            // Absolute differences keep the size non-negative whatever the direction of the local
            // axes.
            localSize.x = Mathf.Abs(localUpperRight.x - localLowerLeft.x);
            localSize.y = Mathf.Abs(localUpperRight.y - localLowerLeft.y);

            return new Rect(localLowerLeft, localSize);
        }

        /// <summary>
        /// Returns the first index whose element Equals item, or -1 when none matches.
        /// </summary>
        public static int GetArrayIndex<T>(T[] array, T item) where T : IEquatable<T> {
            for(int i = 0; i < array.Length; i++) {
                if(array[i].Equals(item)) {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Compares with the == operator rather than IEquatable, and returns the first match or -1.
        /// </summary>
        public static int GetArrayIndexGO(GameObject[] array, GameObject item) {
            for(int i = 0; i < array.Length; i++) {
                if(array[i] == item) {
                    return i;
                }
            }

            return -1;
        }
    }


    /// <summary>
    /// Base bag class
    /// </summary>
    /// <typeparam name="T">Bag type</typeparam>
    [System.Serializable]
    public abstract class Bag<T>
    {
        public abstract int Size { get; }
        public abstract void Add(T item, int amount);
        public abstract T Next();
        public abstract T this[int i] { get; set; }
    }

    /// <summary>
    /// Bag without randomization (can chain magic spells like cheesy arrow, combust, and freeze arrow together!)
    /// </summary>
    /// <typeparam name="T">Bag type</typeparam>
    [System.Serializable]
    public class OrganizedBag<T> : Bag<T>
    {
        [SerializeField]
        List<T> data;
        T currentItem;
        /// <summary>
        /// Starts at -1 so the first Next advances to index 0.
        /// </summary>
        int currentPosition = -1;
        private int Capacity { get { return data.Capacity; } }
        public override int Size { get { return data.Count; } }

        public OrganizedBag()
        {
            data = new List<T>();
        }

        public OrganizedBag(int initCapacity)
        {
            data = new List<T>(initCapacity);
        }

        public override T this[int i] { get { return data[i]; } set { data[i] = value; } }

        public override void Add(T item, int amount)
        {
            for (int i = 0; i < amount; i++)
            {
                data.Add(item);
            }
        }

        public override T Next()
        {
            // Wraps to 0 after the last item, so a bag of A, B, C yields A, B, C, A, and so on.
            currentPosition++;
            if (currentPosition >= data.Count)
            {
                currentPosition = 0;
            }

            currentItem = data[currentPosition];

            return currentItem;
        }
    }

    /// <summary>
    /// Bag with randomization (can chain magic spells like cheesy arrow, combust, and freeze arrow together!)
    /// </summary>
    /// <typeparam name="T">Bag type</typeparam>
    [System.Serializable]
    public class ShuffleBag<T> : Bag<T>
    {
        List<T> data;
        T currentItem;
        int currentPosition = -1;
        private int Capacity { get { return data.Capacity; } }
        public override int Size { get { return data.Count; } }

        public ShuffleBag()
        {
            data = new List<T>();
        }

        public ShuffleBag(int initCapacity)
        {
            data = new List<T>(initCapacity);
        }

        public override T this[int i] { get { return data[i]; } set { data[i] = value; } }

        public override void Add(T item, int amount)
        {
            for (int i = 0; i < amount; i++)
            {
                data.Add(item);
            }

            // Adding items restarts the round over the full list.
            currentPosition = Size - 1;
        }

        public override T Next()
        {
            // A position of 0 or -1 means only data[0] is left undrawn. It is returned and the
            // round restarts at the last index.
            if (currentPosition < 1)
            {
                currentPosition = Size - 1;
                currentItem = data[0];

                return currentItem;
            }

            // Random.Range with ints excludes the upper bound, so the + 1 lets currentPosition
            // itself be picked.
            int pos = UnityEngine.Random.Range(0, currentPosition + 1);
            currentItem = data[pos];
            // Swapping the pick into currentPosition and then decrementing moves it out of the
            // drawable range. With 3 items, a round draws from indices 0 to 2, then from 0 to 1,
            // then takes data[0].
            data[pos] = data[currentPosition];
            data[currentPosition] = currentItem;
            currentPosition--;

            return currentItem;
        }
    }
}
