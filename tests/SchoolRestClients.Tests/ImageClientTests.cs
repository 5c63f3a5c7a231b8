using System.Collections.Generic;
using System.IO;
using SchoolRestClients.Clients;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Xunit;

namespace SchoolRestClients.Tests
{
    public class ImageClientTests
    {
        [Fact]
        public void GetImagePath_DownloadsOnFirstCall_HandsOutPathOnSecond_UnlessHeldOpen_CachesNoMissingPhoto()
        {
            using var standIn = new StandIn();
            var photo = new byte[] { 137, 80, 78, 71, 1, 2, 3 };
            File.WriteAllBytes(Path.Combine(standIn.DataFolder, "photos", "anna.png"), photo);
            var folder = Directory.CreateTempSubdirectory().FullName;
            var sink = new ListSink();
            var client = new ImageClient(folder, new LoggerConfiguration().WriteTo.Sink(sink).CreateLogger());
            var url = standIn.BaseUrl + "photos/anna.png";

            Assert.Null(client.GetImagePath(url));
            // The cache keeps files in an ImageCache subfolder under the URL's file name.
            var cached = Path.Combine(folder, "ImageCache", "anna.png");
            Assert.Equal(photo, File.ReadAllBytes(cached));
            Assert.Equal(cached, client.GetImagePath(url));
            // While a read handle is open on the cached file, the client is expected to return
            // null rather than the path.
            using (File.OpenRead(cached))
            {
                Assert.Null(client.GetImagePath(url));
            }

            Assert.Null(client.GetImagePath(standIn.BaseUrl + "photos/missing.png"));
            Assert.False(File.Exists(Path.Combine(folder, "ImageCache", "missing.png")));

            // A relative path instead of a full URL is expected to be logged as an error, not
            // thrown, since the test goes on to check the sink.
            client.CachingFile("photos/anna.png");
            Assert.Contains(sink.Events, e => e.Level == LogEventLevel.Error);
        }

        private sealed class ListSink : ILogEventSink
        {
            public List<LogEvent> Events { get; } = new List<LogEvent>();

            public void Emit(LogEvent logEvent)
            {
                Events.Add(logEvent);
            }
        }
    }
}
