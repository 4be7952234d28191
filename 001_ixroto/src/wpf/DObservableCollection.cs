using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace ixroto.wpf
{    
    public class DObservableCollection<T> : ObservableCollection<T>
    {
        // What each source held after its last change, since a cleared source is already empty
        // when its Reset arrives.
        Dictionary<ObservableCollection<T>, List<T>> _copies = new Dictionary<ObservableCollection<T>, List<T>>();

        /// <summary>
        /// Copies the source's current items, then subscribes so later changes in it are mirrored
        /// here. Adding the same source twice subscribes twice, so each change is then applied
        /// twice.
        /// </summary>
        public void Add(ObservableCollection<T> _observableCollection)
        {
            foreach (var item in _observableCollection)
            {
                this.Add(item);
            }
            _copies[_observableCollection] = new List<T>(_observableCollection);
            _observableCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(_observableCollection_CollectionChanged);
        }

        void _observableCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var _observableCollection = (ObservableCollection<T>)sender;

            switch (e.Action)
            {

                // Removes what the sender held before the Reset; each Remove drops only the first
                // equal item here.
                case NotifyCollectionChangedAction.Reset:
                    foreach (var item in _copies[_observableCollection])
                    {
                        this.Remove(item);
                    }
                    break;

                case NotifyCollectionChangedAction.Add:
                    foreach (var _item in e.NewItems)
                    {
                        this.Add((T)_item);
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    // Remove drops the first equal item, so a copy merged from another source may
                    // be the one taken.
                    foreach (var _item in e.OldItems)
                    {
                        this.Remove((T)_item);
                    }
                    break;

                case NotifyCollectionChangedAction.Replace:
                    foreach (var _item in e.OldItems)
                    {
                        this.Remove((T)_item);
                    }
                    foreach (var _item in e.NewItems)
                    {
                        this.Add((T)_item);
                    }
                    break;

                // The items here keep their own order, so a move in the source changes nothing.
                case NotifyCollectionChangedAction.Move:
                    break;

                default:
                    System.Diagnostics.Debugger.Break();
                    break;
            }
            _copies[_observableCollection] = new List<T>(_observableCollection);
        }
    }

}
