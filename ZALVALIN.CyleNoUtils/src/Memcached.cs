/*
 * Provides one process-wide cache client over a memcached server pool, whose addresses come from
 * the appSettings keys memcachedServer1 to memcachedServer5. GetInstance creates the single
 * instance under a lock and configures the shared SockIOPool once; the data methods then go
 * through that instance's client. Each read and write first checks MemcachedDisable and does
 * nothing when caching is off. Most of them catch any exception, log it through Logger and return
 * null or nothing, so callers see a cache miss instead of a failure. Shutdown closes the shared
 * pool.
 */
using log4net;
using Memcached.Client;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;

namespace ZALVALIN.CyleNoUtils
{
    public class Memcached
    {
        private MemcachedClient mc; //client object
        private static Memcached memcached; //Memcached object : added singleton design
        private static readonly object instanceLock = new object();

        private Memcached() { }

        public static Memcached GetInstance()
        {
            // Locked, so two threads arriving together build and configure one instance.
            lock (instanceLock)
            {
                // The client is built inside the lock, so the pool is configured before any other
                // thread can receive the instance.
                if (memcached == null)
                {
                    memcached = new Memcached();
                    memcached.GetMemcachedClient();
                }
            }
            
            return memcached;
        }

        /////////////////////////Get Client Object
        public MemcachedClient GetMemcachedClient()
        {
            if (mc == null)
            {
                List<string> MemServerIPs = new List<string>();

                // Missing keys are skipped, so with only memcachedServer1 and memcachedServer3
                // set, the pool gets two servers in that order.
                for (int i = 1; i <= 5; i++)
                {
                    if (ConfigurationManager.AppSettings["memcachedServer" + i] != null)
                    {
                        MemServerIPs.Add(ConfigurationManager.AppSettings["memcachedServer" + i].ToString());
                    }
                }

                string[] servers = MemServerIPs.ToArray();

                SockIOPool pool = SockIOPool.GetInstance();
                pool.SetServers(servers);

                // Timeouts are in milliseconds: 1 second to connect and 3 seconds per socket
                // operation. Failover lets a request move to another server when one is down.
                pool.InitConnections = 3;
                pool.MinConnections = 3;
                pool.MaxConnections = 5;
                pool.SocketConnectTimeout = 1000;
                pool.SocketTimeout = 3000;
                pool.MaintenanceSleep = 30;
                pool.Failover = true;
                pool.Nagle = false;

                // A failure here propagates out, leaving mc null, so a later GetMemcachedClient
                // call builds the pool again.
                try
                {

                    pool.Initialize();
                }
                catch (Exception)
                {
                    throw;
                }

                mc = new MemcachedClient();
                mc.EnableCompression = false;
            }

            return mc;
        }

        /// <summary>
        /// Returns null both when caching is disabled and when the call throws, so callers cannot
        /// tell either case apart from a miss on every key.
        /// </summary>
        public Hashtable GetMultiple(List<string> keys)
        {
            try
            {
                if (MemcachedDisable)
                    return null;

                return memcached.GetMemcachedClient().GetMultiple(keys.ToArray());
            }
            catch (Exception ex)
            {
                Logger.LogError("ERROR: Memcached - GetMultiple!!! " +ex.ToString());
                return null;
            }

        }

        /////////////////////////Get Data
        public object Get(string key)
        {
            try
            {
                if (MemcachedDisable)
                    return null;

                // The key is checked first and only then read. An absent key, a disabled cache and
                // an error all yield null.
                if (memcached.GetMemcachedClient().KeyExists(key))
                {
                    return memcached.GetMemcachedClient().Get(key);
                }
                else
                    return null;
            }
            catch (Exception ex)
            {
                Logger.LogError("ERROR: Memcached - Get!!! " +ex.ToString());
                
                return null;
            }
        }

        /////////////////////////Update data, Don'tuse it!!
        public void Update(string key, int exp, Object o)
        {
            try
            {
                if (MemcachedDisable)
                    return;

                // Replace runs only for an existing key. exp counts minutes from now: exp 30 at
                // 10:00 local time sets the expiry to 10:30.
                if (memcached.GetMemcachedClient().KeyExists(key))
                {
                    DateTime expiry = DateTime.Now.AddMinutes(Convert.ToDouble(exp));
                    memcached.GetMemcachedClient().Replace(key, o, expiry);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("ERROR: Memcached - Update!!! " +ex.ToString());
            }
        }

        /////////////////////////Remove data
        public void Remove(String key)
        {
            try
            {
               if (MemcachedDisable)
                    return;

                if (memcached.GetMemcachedClient().KeyExists(key))
                {
                    memcached.GetMemcachedClient().Delete(key);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("ERROR: Memcached - Remove!!! " +ex.ToString());
            }
        }

       /////////////////////////Set cache data
        public void Set(string key, Object o, int expMinutes)
        {
            try
            {
               if (MemcachedDisable)
                    return;

                DateTime expiry = DateTime.Now.AddMinutes(Convert.ToDouble(expMinutes));

                // Up to five attempts are made. The loop stops at the first true result and logs
                // an error only after the fifth false one.
                for (int i=1;i<=5;i++)
                {
                    bool success= memcached.GetMemcachedClient().Set(key, o, expiry);

                    if (success)
                        break;
                    else
                    {
                        if (i == 5)
                            Logger.LogError("ERROR: Memcached - Set(expiry date) : can not put or update cache object after retrying 5 times!!!");
                    }
                }
                
            }
            catch (Exception ex)
            {
                Logger.LogError("ERROR: Memcached - Set(expiry date)!!! " +ex.ToString());
            }
        }

        /////////////////////////Se cache data
        public void Set(string key, Object o)
        {
            try
            {
               if (MemcachedDisable)
                    return;

                for (int i = 1; i <= 5; i++)
                {
                    bool success =memcached.GetMemcachedClient().Set(key, o);

                    if (success)
                        break;
                    else
                    {
                        if (i == 5)
                            Logger.LogError("ERROR: Memcached - Set : can not put or update cache object after retrying 5 times!!!");
                    }
                }
                
            }
            catch (Exception ex)
            {
                Logger.LogError("ERROR: Memcached - Set!!! " +ex.ToString());
            }
        }

        /////////////////////////Shut down the Memcache connection pool
        public void Shutdown()
        {
            // Only checks that an instance was ever created; the pool is shut through the
            // library's own singleton, not through mc.
            if (memcached == null)
            {
                return;
            }

            SockIOPool.GetInstance().Shutdown();
        }

        /////////////////////////for removign sub caches
        public void RemoveAllSubCaches(string cacheListName, string cacheSuffix)
        {

            if (MemcachedDisable)
                return;

            // The list stored under cacheListName holds base keys. With ["a","b"] and suffix "_x",
            // entries a_x and b_x are removed, then the list itself. A miss or a value that is not
            // a List<string> leaves everything in place.
            List<string> keySet = GetInstance().Get(cacheListName) as List<string>;

            if (keySet != null)
            {
                foreach (string key in keySet)
                {
                    //remove submenucaches + suffix
                    GetInstance().Remove(key + cacheSuffix);
                }

                //Remove keyset for each menu
                GetInstance().Remove(cacheListName);
            }
        }

        public bool MemcachedDisable
        {
            get
            {
                // A missing memcachedDisable setting counts as disabled, so caching runs only when
                // the setting is present and parses as false. Text that Convert.ToBoolean cannot
                // parse throws FormatException from this getter.
                return (ConfigurationManager.AppSettings["memcachedDisable"] == null ||
                        Convert.ToBoolean(ConfigurationManager.AppSettings["memcachedDisable"].ToString()));
            }
        }

        public void test()
        {
        }
    }
}
