/*
 * Loads the hosting server list from ConnectionSettings.xml beside the entry executable and
 * exposes it as a sequence; CyclicCollection then hands out items of any non-empty sequence
 * round-robin. LoadServerList logs and swallows every load error, so the list can end up empty or
 * only partly filled. An empty list makes the CyclicCollection constructor throw.
 */
using System;

namespace QuasaVex
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;

    public class ConnectionServerList
    {
        private List<ConnectionSetting> connectionSettings = new List<ConnectionSetting>();

        internal static string RootFolder
        {
            get
            {
                return System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            }
        }

        public IEnumerable<ConnectionSetting> GetConnectionSettings()
        {
            return connectionSettings;
        }

        /// <summary>
        /// Each call appends to the same list, so calling it twice duplicates every entry.
        /// </summary>
        public void LoadServerList()
        {
               try
               {
                   Load(RootFolder + @"\ConnectionSettings.xml");
               }
               catch (Exception ex)
               {
                   log4net.LogManager.GetLogger("ServiceLogger").ErrorFormat("Server list not loaded: {0}", ex.Message);
               }
        }

        private void Load(string fileName)
        {
            var doc = XDocument.Load(fileName);
            // Every element at any depth under each ServerList element becomes an entry. An
            // element missing name, ip or port throws a NullReferenceException on .Value, which
            // LoadServerList logs, and the entries added before it are kept.
            foreach (XElement el in doc.Descendants("ServerList").Descendants())
            {
                XAttribute name = el.Attribute("name");
                XAttribute ip = el.Attribute("ip");
                XAttribute port = el.Attribute("port");
                connectionSettings.Add(new ConnectionSetting { Name = name.Value, Ip = ip.Value, Port = port.Value });
            }
        }
    }

     internal class CyclicCollection<T>
    {
        private IList<T> collection;
        private int currentItem;

        public int Count
        {
            get { return collection.Count; }
        }

        /// <summary>
        /// Copies the source once, so later changes to it are not seen.
        /// </summary>
        public CyclicCollection(IEnumerable<T> collectionSource)
        {
            collection = collectionSource.ToList();
            if (collection.Count == 0)
            {
                throw new InvalidOperationException("Cannot create empty cyclic collection");
            }
        }

        /// <summary>
        /// Hands out items in order and wraps: with three items, successive calls yield indexes 0,
        /// 1, 2, 0, 1.
        /// </summary>
        public T GetItem()
        {
            if (currentItem == Count)
            {
                currentItem = 0;
            }
            return collection.ElementAt(currentItem++);
        }
    }
}
