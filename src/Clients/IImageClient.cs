/*
 * Resolves image URLs to local cached file paths and downloads images into that cache.
 */
#nullable enable

#pragma warning disable VSTHRD200

namespace SchoolRestClients.Clients
{
    public interface IImageClient
    {
        string? GetImagePath(string? url);

        void CachingFile(string? url);
    }
}
