/*
 * Holds an ordered list of IISWebsiteInfo objects, and each write through List is checked by
 * OnValidate.
 */
using System;
using System.Collections;

namespace Cysafen.Knight.Entity.IISWebsite
{
    public class IISWebsiteInfoCollection : CollectionBase
    {
        public IISWebsiteInfo this[int index]
        {
            get { return (IISWebsiteInfo)List[index]; }
            set { List[index] = value; }
        }

        public int Add(IISWebsiteInfo webinfo)
        {
            // Returns the zero-based slot of the new item, e.g. 2 when two items are already held.
            return List.Add(webinfo);
        }
        public int IndexOf(IISWebsiteInfo webinfo)
        {
            return List.IndexOf(webinfo);
        }

        public void Remove(IISWebsiteInfo webinfo)
        {
            List.Remove(webinfo);
        }

        public bool Contains(IISWebsiteInfo webinfo)
        {
            return List.Contains(webinfo);
        }

        protected override void OnValidate(Object value)
        {
            // GetType().Equals demands the exact type, so an instance of a subclass is refused
            // like null.
            if (value == null || !value.GetType().Equals(typeof(IISWebsiteInfo)))
                throw new ArgumentException("Value must be of type IISWebsiteInfo", "value");
        }
    }
}
