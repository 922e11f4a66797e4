// Stand-in of UIWidgets (OnChange, IObservable, IUpgradeable, ObservableList<T>): a list that raises OnChange whenever it is changed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UIWidgets
{
    public delegate void OnChange();

    public interface IObservable
    {
        event OnChange OnChange;
    }

    public interface IUpgradeable
    {
        void Upgrade();
    }

    public class ObservableList<T> : IList<T>, IReadOnlyList<T>, IObservable
    {
        readonly List<T> items;

        public event OnChange OnChange;

        public ObservableList() { items = new List<T>(); }

        public int Count => items.Count;
        public bool IsReadOnly => false;

        public T this[int index]
        {
            get => items[index];
            set { Unwatch(items[index]); items[index] = value; Watch(value); Changed(); }
        }

        public void Add(T item) { items.Add(item); Watch(item); Changed(); }
        public void Insert(int index, T item) { items.Insert(index, item); Watch(item); Changed(); }
        public bool Remove(T item)
        {
            if (!items.Remove(item)) return false;
            Unwatch(item);
            Changed();
            return true;
        }
        public void RemoveAt(int index) { var item = items[index]; items.RemoveAt(index); Unwatch(item); Changed(); }
        public void Clear() { foreach (var item in items) Unwatch(item); items.Clear(); Changed(); }
        public bool Contains(T item) => items.Contains(item);
        public int IndexOf(T item) => items.IndexOf(item);
        public void CopyTo(T[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);
        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();

        // An item that is itself observable (a TreeNode) passes its changes on to the list.
        void Watch(T item) { if (item is IObservable o) o.OnChange += Changed; }
        void Unwatch(T item) { if (item is IObservable o) o.OnChange -= Changed; }
        /// <summary>
        /// Each change raises OnChange at once; UIWidgets' own list can also defer changes between
        /// BeginUpdate and EndUpdate, which this stub lacks.
        /// </summary>
        void Changed() => OnChange?.Invoke();
    }
}
