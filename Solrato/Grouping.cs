using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solrato
{
    /// <summary>
    /// StoreInfo here is a type parameter that hides the StoreInfo class.
    /// </summary>
    public class Grouping<K, StoreInfo> : ObservableCollection<StoreInfo>
    {
        public K Key { get; private set; }

        public Grouping(K key, IEnumerable<StoreInfo> items)
        {
            Key = key;
            foreach (var item in items)
                this.Items.Add(item);
        }
    }
}
