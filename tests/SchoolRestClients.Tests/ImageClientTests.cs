using System.IO;
using SchoolRestClients.Clients;
using Serilog.Core;
using Xunit;

namespace SchoolRestClients.Tests
{
    public class ImageClientTests
    {
        [Fact]
        public void GetImagePath_HandsOutCachedPhoto_UnlessHeldOpen()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            var cached = Path.Combine(folder, "ImageCache", "anna.png");
            Directory.CreateDirectory(Path.GetDirectoryName(cached)!);
            File.WriteAllBytes(cached, new byte[] { 1, 2, 3 });
            var client = new ImageClient(folder, Logger.None);

            Assert.Equal(cached, client.GetImagePath("http://127.0.0.1:1/api/photos/anna.png"));
            using (File.OpenRead(cached))
            {
                Assert.Null(client.GetImagePath("http://127.0.0.1:1/api/photos/anna.png"));
            }
        }
    }
}
