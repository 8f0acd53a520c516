/*
 * Immutable pair with value equality: both items are fixed in the constructor, and Equals, == and
 * GetHashCode compare or hash the two items rather than the references. Unpack hands both items to
 * a callback.
 */
using System;

namespace Eppy
{
    public sealed class Tuple<T1, T2>
    {
        private readonly T1 item1;

        public T1 Item1
        {
            get { return this.item1; }
        }

        private readonly T2 item2;

        public T2 Item2
        {
            get { return this.item2; }
        }

        public Tuple(T1 item1, T2 item2)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        public override string ToString()
        {
            return String.Format("Tuple({0}, {1})", Item1, Item2);
        }

        /// <summary>
        /// Combines item hashes with the 17/23 scheme, null counting as 0; e.g. hashes 5 and null
        /// give (17*23+5)*23 = 9108.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 17;
            hash = hash * 23 + (Item1 != null ? Item1.GetHashCode() : 0);
            hash = hash * 23 + (Item2 != null ? Item2.GetHashCode() : 0);
            return hash;
        }

        public override bool Equals(object o)
        {
            // Null and non-tuples give false; otherwise this defers to ==.
            if (!(o is Tuple<T1, T2>))
                return false;

            Tuple<T1, T2> other = (Tuple<T1, T2>)o;
            return this == other;
        }

        public bool Equals(Tuple<T1, T2> other)
        {
            return this == other;
        }

        public void Unpack(Action<T1, T2> unpackerDelegate)
        {
            unpackerDelegate(this.Item1, this.Item2);
        }

        /// <summary>
        /// Two null references are equal and one null is not; otherwise each item is compared with
        /// Object.Equals, which also accepts null items.
        /// </summary>
        public static bool operator ==(Tuple<T1, T2> a, Tuple<T1, T2> b)
        {
            if (Object.ReferenceEquals(a, null))
                return Object.ReferenceEquals(b, null);
            if (Object.ReferenceEquals(b, null))
                return false;

            if (a.item1 == null && b.item1 != null)
                return false;
            if (a.item2 == null && b.item2 != null)
                return false;

            return Object.Equals(a.item1, b.item1) &&
                   Object.Equals(a.item2, b.item2);
        }

        public static bool operator !=(Tuple<T1, T2> a, Tuple<T1, T2> b)
        {
            return !(a == b);
        }
    }
}
