/*
 * ObservableCollection that keeps a string-keyed dictionary in step with its items, giving lookup
 * by key and rejecting a duplicate key. Each item's key is its ToString() as an IKorpeArtikliKey,
 * so any item that doesn't implement that interface fails the cast. Insert and replace throw
 * ArgumentException on a duplicate. Clear and remove drop the matching entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MSWData.KorpeTreking;

namespace SupervisorDashboards.Korpe
{
    public class KorpeObservable<T> : ObservableCollection<T> 
    {
        /// <summary>
        /// Maps each item's key to the item; every item in the list has exactly one entry.
        /// </summary>
        private Dictionary<string, T> dic = new Dictionary<string, T>();
        protected override void ClearItems()
        {
            base.ClearItems();
            dic.Clear();
        }

        protected override void InsertItem(int index, T item)
        {
            // The duplicate check runs before base.InsertItem, so a rejected item leaves the list
            // unchanged and raises no CollectionChanged.
            string key = getKey((IKorpeArtikliKey)item);
            if (dic.ContainsKey(key))
            {
                throw new System.ArgumentException("The item " + key + " is already in the dictionary.");
            }
            base.InsertItem(index, item);
            dic.Add(key, item);
        }

        protected override void RemoveItem(int index)
        {
            T item = base[index];
            // The key is read before removal, while the item is still at index.
            string key = getKey((IKorpeArtikliKey)item);
            base.RemoveItem(index);

            if (dic.ContainsKey(key))
            {
                dic.Remove(key);
            }
        }

        /// <summary>
        /// Only a key held by another slot is a duplicate, so a slot can take a new item with its
        /// own key.
        /// </summary>
        protected override void SetItem(int index, T item)
        {
            string keyItem = getKey((IKorpeArtikliKey)item);
            // The replaced item's key lets a slot take an item with its own key: a slot holding
            // "A" accepts another "A", but "B" throws if another slot holds "B".
            string keybase = getKey((IKorpeArtikliKey)base[index]);
            if (keyItem != keybase && dic.ContainsKey(keyItem))
            {
                throw new System.ArgumentException("The item " + keyItem + " is already in the dictionary.");
            }
            base.SetItem(index, item);

            if (dic.ContainsKey(keybase))
            {
                dic.Remove(keybase);
            }
            dic.Add(keyItem, item);
        }
    

        /// <summary>
        /// Returns default(T), which is null for reference types, when the key is absent.
        /// </summary>
        public T getItemByKey(IKorpeArtikliKey target)
        {
            string key = getKey(target);
            if (dic.ContainsKey(key))
            {
                return dic[key];
            }
            return default(T);
        }

        public bool ContainsByKey(IKorpeArtikliKey target)
        {
            return dic.ContainsKey(getKey(target));
        }

        /// <summary>
        /// Keys come from ToString, so two items that format alike count as duplicates.
        /// </summary>
        protected string getKey(IKorpeArtikliKey item)
        {
            return item.ToString();
        }

        
    }
}
