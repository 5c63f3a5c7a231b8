// ReSharper disable once CheckNamespace

namespace SchoolRestClients
{
    internal class Consts
    {
        /// <summary>
        /// Seconds a cached Child stays valid in ChildCache.
        /// </summary>
        public const int ChildCacheIntervalSeconds = 60;
        public const string ImageCacheFolder = "ImageCache";
        /// <summary>
        /// Image download timeout in milliseconds.
        /// </summary>
        public const int ImageClientTimeOut = 10000;
    }
}
