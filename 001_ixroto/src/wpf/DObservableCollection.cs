using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace ixroto.wpf
{    
    public class DObservableCollection<T> : ObservableCollection<T>
    {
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
            _observableCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(_observableCollection_CollectionChanged);
        }

        void _observableCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var _observableCollection = (ObservableCollection<T>)sender;

            switch (e.Action)
            {

                // Removes whatever the sender holds when the event is raised; each Remove drops
                // only the first equal item here.
                case NotifyCollectionChangedAction.Reset:
                    System.Diagnostics.Debugger.Break();
                    foreach (var item in _observableCollection)
                    {
                        var tmp = item;
                        this.Remove(tmp);
                    }
                    break;

                case NotifyCollectionChangedAction.Add:
                    foreach (var _item in e.NewItems)
                    {
                        var item = (T)_item;
                        this.Add(item);
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    // Remove drops the first equal item, so a copy merged from another source may
                    // be the one taken.
                    foreach (var _item in e.OldItems)
                    {
                        var item = (T)_item;
                        this.Remove(item);
                    }
                    break;

                // Replace and Move end up here and are not mirrored.
                default:
                    System.Diagnostics.Debugger.Break();
                    break;
            }
        }
    }

}
