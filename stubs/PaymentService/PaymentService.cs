// Stand-in for the school meal payment service, which can't be had here: a small web server that
// answers the routes the clients in src call, keeping its state in memory. Not the real service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Logging;

namespace SchoolRestClients.Stubs
{
    public class PaymentService
    {
        public WebApplication App { get; }

        /// <summary>
        /// Pupil profiles by customer Guid, in the service's JSON shape.
        /// </summary>
        public Dictionary<Guid, JsonObject> Customers { get; }

        public Dictionary<Guid, List<JsonNode?>> Orders { get; } = new Dictionary<Guid, List<JsonNode?>>();

        public JsonArray Stores { get; private set; } = new JsonArray();

        public bool Active { get; private set; }

        public static void Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.WriteLine("Usage: PaymentService <base url, e.g. http://127.0.0.1:5080/api/> <token> <data folder>");
                return;
            }

            new PaymentService(args[0], args[1], args[2]).App.Run();
        }

        /// <summary>
        /// Listens on the authority of baseUrl and serves the routes under its path; the data folder
        /// holds customers.json and the photos folder.
        /// </summary>
        public PaymentService(string baseUrl, string token, string dataFolder)
        {
            var uri = new Uri(baseUrl);
            var builder = WebApplication.CreateBuilder();
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            App = builder.Build();
            App.Urls.Add(uri.GetLeftPart(UriPartial.Authority));
            Customers = JsonNode.Parse(File.ReadAllText(Path.Combine(dataFolder, "customers.json")))!.AsObject()
                .ToDictionary(c => Guid.Parse(c.Key), c => c.Value!.AsObject());

            // Photos are fetched without the token, as ImageClient does.
            App.UseStaticFiles(new StaticFileOptions
            {
                FileProvider = new PhysicalFileProvider(Path.GetFullPath(Path.Combine(dataFolder, "photos"))),
                RequestPath = uri.AbsolutePath + "photos",
            });

            var api = App.MapGroup(uri.AbsolutePath + "iiko").AddEndpointFilter(async (context, next) =>
                context.HttpContext.Request.Headers.Authorization == $"Token {token}"
                    ? await next(context)
                    : Results.Unauthorized());

            api.MapGet("/customer/{guid}/", (Guid guid) =>
                Customers.TryGetValue(guid, out var child) ? Results.Json(child) : Results.NotFound());

            api.MapPost("/customer/{guid}/card/lock/", (Guid guid) =>
            {
                if (!Customers.TryGetValue(guid, out var child))
                {
                    return Results.NotFound();
                }

                child["card_blocked"] = true;
                Console.WriteLine($"Pupil {guid}: card {child["card_number"]} blocked");
                return Results.Json(child);
            });

            api.MapPost("/children/{guid}/orders/", (Guid guid, JsonArray orders) =>
            {
                if (!Customers.ContainsKey(guid))
                {
                    return Results.NotFound();
                }

                if (!Orders.TryGetValue(guid, out var kept))
                {
                    Orders[guid] = kept = new List<JsonNode?>();
                }

                kept.AddRange(orders);
                Console.WriteLine($"Pupil {guid}: {kept.Count} orders, totals {string.Join(", ", kept.Select(o => o!["total"]))}");
                return Results.Ok();
            });

            api.MapPost("/plugin/activate/", () =>
            {
                Active = true;
                Console.WriteLine("Plugin active");
            });

            api.MapPut("/writeoff_stores/", (JsonArray stores) =>
            {
                Stores = stores;
                Console.WriteLine($"Write-off stores: {string.Join(", ", stores.Select(s => s!["name"]))}");
            });
        }
    }
}
