using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Threading;

namespace Velneto.PM.WPF.CommonXL
{
    /// <summary>
    /// An ObservableCollection that the loaders may fill from their worker threads: each change is made on
    /// the thread (dispatcher) that created the collection, the one the bound views listen on.
    /// </summary>
    public class ThreadSafeObservableCollection<T> : ObservableCollection<T>
    {
        private readonly Dispatcher _dispatcher = Dispatcher.CurrentDispatcher;

        public ThreadSafeObservableCollection()
        {
        }

        public ThreadSafeObservableCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        private void OnOwnerThread(Action change)
        {
            if (_dispatcher.CheckAccess())
                change();
            else
                _dispatcher.Invoke(DispatcherPriority.Send, change);
        }

        protected override void InsertItem(int index, T item)
        {
            OnOwnerThread(() => base.InsertItem(index, item));
        }

        protected override void RemoveItem(int index)
        {
            OnOwnerThread(() => base.RemoveItem(index));
        }

        protected override void SetItem(int index, T item)
        {
            OnOwnerThread(() => base.SetItem(index, item));
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            OnOwnerThread(() => base.MoveItem(oldIndex, newIndex));
        }

        protected override void ClearItems()
        {
            OnOwnerThread(() => base.ClearItems());
        }
    }
}
