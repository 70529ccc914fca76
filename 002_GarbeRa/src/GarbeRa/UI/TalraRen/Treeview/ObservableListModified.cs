/*
 * Event arguments that carry a sequence of items, kept as given and not copied.
 */
using System;
using System.Collections.Generic;

namespace GarbeRa.UI.TalraRen.Treeview
{
    public class ObservableListModified<T> : EventArgs
    {
        public IEnumerable<T> Items { get; private set; }
        public ObservableListModified(IEnumerable<T> items)
        {
            this.Items = items;
        }
    }
}
