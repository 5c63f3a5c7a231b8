using System;
using System.IO;
using System.Linq;
using SchoolRestClients.Stubs;

namespace SchoolRestClients.Tests
{
    /// <summary>
    /// The payment service stand-in, started in-process on a free loopback port with one pupil.
    /// </summary>
    internal sealed class StandIn : IDisposable
    {
        public const string Token = "test-token";
        public static readonly Guid Anna = new Guid("6f1c2a3e-0b4d-4c5e-9a7f-1d2e3f4a5b6c");

        public string DataFolder { get; } = Directory.CreateTempSubdirectory().FullName;
        public PaymentService Service { get; }
        public string BaseUrl { get; }

        public StandIn()
        {
            Directory.CreateDirectory(Path.Combine(DataFolder, "photos"));
            File.WriteAllText(Path.Combine(DataFolder, "customers.json"), $$"""
                { "{{Anna}}": { "first_name": "Anna", "last_name": "Ivanova", "middle_name": "Petrovna",
                    "birthdate": "2014-03-05", "gender": "female", "balance": 250.5, "card_blocked": false,
                    "photos": [{ "id": 7, "url": "http://127.0.0.1/api/photos/anna.png" }] } }
                """);
            // Port 0 lets the system pick a free port, so tests running in parallel do not
            // collide.
            Service = new PaymentService("http://127.0.0.1:0/api/", Token, DataFolder);
            Service.App.StartAsync().Wait();
            // After StartAsync the single entry in Urls holds the real port; "/api/" is appended
            // to match the path the routes were mapped under.
            BaseUrl = Service.App.Urls.Single() + "/api/";
        }

        public void Dispose()
        {
            Service.App.StopAsync().Wait();
        }
    }
}
