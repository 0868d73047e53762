/*
 * Holds one shared Cache, created on the first GetInstance call and then reused.
 */
namespace contactcard.remote
{
    public class Cache
    {
        private static Cache cacheInstance;
        /// <summary>
        /// The constructor is private, so GetInstance is the only way to get a Cache.
        /// </summary>
        private Cache()
        { }

        public static Cache GetInstance()
        {
            if (cacheInstance == null)
            {
                cacheInstance = new Cache();
            }

            return cacheInstance;
        }
    }
}
