/*
 * Holds the process-wide connection settings that Api reads on every request: the company token,
 * the debug switch and the base address.
 */
using System;

namespace ApiMercos
{
    public class ConnectionMercosCore
    {
        static ConnectionMercosCore instance;
        private ConnectionMercosCore()
        {
            reset();
        }
        /// <summary>
        /// Created on first access; later reads return the same instance.
        /// </summary>
        public static ConnectionMercosCore singleton
        {
            get
            {
                if (instance == null)
                    instance = new ConnectionMercosCore();
                return instance;
            }
        }


        public Guid CompanyToken { get; set; }
        public bool ModoDebug { get; set; }
        public string UrlBase { get; set; }

        /// <summary>
        /// Also called by the constructor, so a new instance starts with these values.
        /// </summary>
        public void reset()
        {
            CompanyToken = Guid.Empty;
            ModoDebug = false;
            UrlBase = "https://app.mercos.com/api/";
        }

    }
}
