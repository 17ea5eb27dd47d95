/*
 * Base for classes that read and change the IIS metabase through ADSI DirectoryEntry objects. The
 * static helpers act either on one shared static entry or on an entry passed in, which is opened
 * with Entry and released with Dispose. The shared entry starts at the W3SVC root. Each derived
 * constructor replaces it with the path it passes, so the most recent construction decides which
 * node the helpers without an item parameter touch.
 */
using System;
using System.DirectoryServices;

namespace Cysafen.Knight.Core.WebComponent
{
    /// <summary>
    /// IIS元数据库（ADSI）访问基类。共用的入口 entry 指向 IIS://LOCALHOST/W3SVC。
    /// </summary>
    public abstract class DirectoryBase
    {
        /// <summary>
        /// Static, so a single value is shared by all derived classes and instances.
        /// </summary>
        protected static DirectoryEntry entry = new DirectoryEntry("IIS://LOCALHOST/W3SVC");

        protected DirectoryBase(string path)
        {
            entry = Entry(path);
        }

        /// <summary>
        /// 打开元数据库节点
        /// </summary>
        protected static DirectoryEntry Entry(string path)
        {
            return new DirectoryEntry(path);
        }

        /// <summary>
        /// 在共用入口上调用ADSI方法
        /// </summary>
        protected static object EntryInvoke(string methodName, params object[] args)
        {
            // Invoke calls the named ADSI method, such as Start or Stop, on the underlying object,
            // passing args in order.
            return entry.Invoke(methodName, args);
        }

        /// <summary>
        /// 在指定节点上调用ADSI方法
        /// </summary>
        protected static object EntryInvoke(DirectoryEntry item, string methodName, params object[] args)
        {
            return item.Invoke(methodName, args);
        }

        /// <summary>
        /// 读取共用入口的属性值
        /// </summary>
        protected static object PropertyValue(string propertyName)
        {
            return entry.Properties[propertyName].Value;
        }

        /// <summary>
        /// 读取节点的属性值
        /// </summary>
        protected static object PropertyValue(DirectoryEntry item, string propertyName)
        {
            // Value is null when the property is empty, a single object when it has one value, and
            // an object[] when it has several, so callers must handle all three shapes.
            return item.Properties[propertyName].Value;
        }

        /// <summary>
        /// 设置节点的属性值（整个值）
        /// </summary>
        protected static void PropertyValue(DirectoryEntry item, string propertyName, object value)
        {
            item.Properties[propertyName].Value = value;
        }

        /// <summary>
        /// 设置节点属性中第index项的值
        /// </summary>
        protected static void PropertyValue(DirectoryEntry item, string propertyName, object value, int index)
        {
            // Replaces one element of a multi-valued property in the local cache; as with the
            // other setters, nothing is saved until CommitChanges is called on the entry.
            item.Properties[propertyName][index] = value;
        }

        /// <summary>
        /// 节点属性值的个数
        /// </summary>
        protected static int PropertyCount(DirectoryEntry item, string propertyName)
        {
            return item.Properties[propertyName].Count;
        }

        /// <summary>
        /// 释放节点
        /// </summary>
        protected static void Dispose(DirectoryEntry item)
        {
            // A null item is ignored, so the result of a failed lookup can be passed in directly.
            if (item != null)
            {
                item.Close();
                item.Dispose();
            }
        }
    }
}
