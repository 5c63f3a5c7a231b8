/*
 * Caches remote images as files in a subfolder of the given storage folder, naming each file after
 * the text that follows the last slash of its URL. GetImagePath returns the cached path when the
 * file exists and can be opened exclusively, and null when it cannot. On a miss it triggers a
 * blocking download through CachingFile. Downloads use a fresh RestClient for each image rather
 * than the shared authenticated client, and errors are logged and swallowed.
 */
using System;
using System.IO;
using RestSharp;
using Serilog;

#nullable enable
namespace SchoolRestClients.Clients
{
    public class ImageClient : IImageClient
    {
        private readonly ILogger Logger;

        private readonly string? _cacheDirFullPath;

        public ImageClient(string? storageFolderPath, ILogger logger)
        {
            Logger = logger;
            _cacheDirFullPath = Path.Combine(storageFolderPath, Consts.ImageCacheFolder);
        }

        public string? GetImagePath(string? url)
        {
            var cachedPath = GetFilePathFromCache(Path.GetFileName(url));
            if (cachedPath == null)
            {
                CachingFile(url);
            }
            else
            {
                //проверяем, не заблокирован ли файл
                var file = new FileInfo(cachedPath);
                // A file that cannot be opened exclusively is reported as unavailable by returning
                // null rather than its path.
                if (IsFileLocked(file))
                {
                    return null;
                }
            }

            // After a miss this is still null even if the download succeeded; the path is returned
            // only by a later call.
            return cachedPath;
        }

        public void CachingFile(string? url)
        {
            try
            {
                Logger.Information($"Download file from {url}");
                if (!Directory.Exists(_cacheDirFullPath)) //если папки нет, создаем ее
                {
                    Directory.CreateDirectory(_cacheDirFullPath);
                }

                // Uses the same file-name rule as GetImagePath, so a later lookup finds this file;
                // an existing file of that name is overwritten.
                var newFilePath = Path.Combine(_cacheDirFullPath, Path.GetFileName(url));

                TryDownloadImage(url, newFilePath);
                Logger.Information($"File was download from {url}");
            }
            catch (Exception e)
            {
                // Failures such as a malformed URL, a timeout or a write error are only logged;
                // the caller sees no exception.
                Logger.Error(e, e.Message);
            }
        }

        private string? GetFilePathFromCache(string? fileName)
        {
            if (!Directory.Exists(_cacheDirFullPath))
            {
                return null;
            }

            var cachedFilePath = Path.Combine(_cacheDirFullPath, fileName);
            if (!File.Exists(cachedFilePath))
            {
                return null;
            }

            return cachedFilePath;
        }

        private void TryDownloadImage(string? url, string filePath)
        {
            // new Uri throws on a null or relative URL, and CachingFile catches and logs it.
            var uri = new Uri(url);
            // Only the fragment is dropped; scheme, host, port, path and query are used.
            var baseUrl = uri.GetLeftPart(UriPartial.Authority);
            var resource = uri.PathAndQuery;

            // The per-download client is disposed when the method ends and has no authenticator,
            // so no Authorization header is sent.
            using var client = new RestClient(baseUrl);
            // The timeout is in milliseconds, so 10000 means ten seconds.
            var response = client
                .ExecuteAsync(new RestRequest(resource) { Timeout = Consts.ImageClientTimeOut })
                .Result;
            // A failed download or an error status throws before the write, so no partial or
            // empty file is written by this method.
            if (response.ErrorException != null)
            {
                throw response.ErrorException;
            }

            File.WriteAllBytes(filePath, response.RawBytes);
        }

        private bool IsFileLocked(FileInfo? file)
        {
            FileStream? stream = null;

            try
            {
                // Read-write access with FileShare.None fails with an IOException while any other
                // handle is open, and that counts as locked. A file deleted since the lookup
                // raises an IOException subclass and also counts as locked. The stream is closed
                // at once, so the check leaves no handle open.
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                stream?.Close();
            }

            return false;
        }
    }
}
