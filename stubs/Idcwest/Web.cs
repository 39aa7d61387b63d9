// Stand-in for the Idcwest framework library (not to be had): the base class of the business
// objects, with the application cache that they share.
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;

namespace Idcwest.Web
{
    public abstract class BizObject
    {
        /// <summary>The application cache, inside a request and outside one.</summary>
        protected static Cache Cache
        {
            get { return HttpRuntime.Cache; }
        }

        /// <summary>Removes every cached entry whose key starts with prefix.</summary>
        protected static void PurgeCacheItems(string prefix)
        {
            List<string> keys = new List<string>();
            foreach (DictionaryEntry entry in Cache)
            {
                string key = (string)entry.Key;
                if (key.StartsWith(prefix))
                    keys.Add(key);
            }
            foreach (string key in keys)
                Cache.Remove(key);
        }
    }
}
