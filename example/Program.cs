/*
 * Runs each client once against the payment service named on the command line and prints every
 * result. The run marks the plugin active and reads one pupil's profile. It fetches each of that
 * pupil's photos twice through the image cache, uploads two write-off stores and sends one buffet
 * order for the pupil. It then locks the pupil's card and reads the profile again. The same
 * ChildClient handles the first read, the lock and the final read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IikoServerClients.Models;
using SchoolRestClients.Clients;
using SchoolRestClients.Enums;
using SchoolRestClients.Models;
using Serilog;

namespace SchoolRestClients.Example
{
    /// <summary>
    /// Drives each client once against a running payment service, such as the stand-in in stubs/.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Base URL, token and customer Guid are required and the cache folder is optional;
            // with fewer arguments only the usage line is printed and no request is made.
            if (args.Length < 3)
            {
                Console.WriteLine("Usage: Example <base url> <token> <customer guid> [cache folder]");
                return;
            }

            // Guid.Parse throws on a malformed customer id before any client is built.
            var (baseUrl, token, customerId) = (args[0], args[1], Guid.Parse(args[2]));
            var logger = new LoggerConfiguration().WriteTo.Console().CreateLogger();

            Console.WriteLine($"SetActiveStatus: {new StatusClient(baseUrl, token, logger).SetActiveStatus()}");

            var childClient = new ChildClient(baseUrl, token, logger);
            var child = childClient.GetChild(customerId);
            Console.WriteLine($"GetChild: {child.LastName} {child.FirstName} {child.MiddleName}, " +
                $"class {child.SchoolClassNumber}{child.SchoolClassLiter}, balance {child.Balance}, " +
                $"card {child.CardNumber} blocked: {child.CardBlocked}, " +
                $"photos: {string.Join(", ", child.Photos.Select(p => p.Url))}");

            // Without a fourth argument a fresh temporary folder is used, so no cached copy from
            // an earlier run can answer the first request for a photo.
            var cacheFolder = args.Length > 3 ? args[3] : Directory.CreateTempSubdirectory().FullName;
            var imageClient = new ImageClient(cacheFolder, logger);
            foreach (var photo in child.Photos)
            {
                Console.WriteLine($"GetImagePath: {imageClient.GetImagePath(photo.Url) ?? "null"}");
                // The second call shows whether the first one left a usable cached file;
                // ImageClientTests expects null on the downloading call and the cached path on the
                // next.
                Console.WriteLine($"GetImagePath again: {imageClient.GetImagePath(photo.Url) ?? "null"}");
            }

            var stores = new List<Store>
            {
                new Store { IikoId = "store-1", Name = "Kitchen" },
                new Store { IikoId = "store-2", Name = "Buffet" },
            };
            Console.WriteLine($"SendStores: {new StoreClient(baseUrl, token, logger).SendStores(stores)}");

            // A new Guid as IikoId makes every run send a distinct order.
            var order = new Order
            {
                IikoId = Guid.NewGuid().ToString(),
                CheckoutOrderNumber = 1,
                CreatedAt = DateTime.Now,
                Total = 95m,
                Kind = IikoOrderKind.Buffet,
                Items =
                {
                    new Position { Product = new Product { IikoId = "soup", Name = "Soup", Description = "" }, Amount = 1 },
                    new Position { Product = new Product { IikoId = "bun", Name = "Bun", Description = "" }, Amount = 2 },
                },
            };
            Console.WriteLine($"SendOrder: {new OrderClient(baseUrl, token, logger).SendOrder(new List<Order> { order }, customerId)}");

            Console.WriteLine($"LockCard: {childClient.LockCard(customerId)}");
            // ClientTests expects LockCard to keep the blocked profile it gets back, so this read
            // reports the card blocked.
            Console.WriteLine($"GetChild after LockCard: card blocked: {childClient.GetChild(customerId).CardBlocked}");
        }
    }
}
