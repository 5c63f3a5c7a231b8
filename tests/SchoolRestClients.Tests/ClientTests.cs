using System;
using System.Collections.Generic;
using IikoServerClients.Models;
using SchoolRestClients.Clients;
using SchoolRestClients.Enums;
using SchoolRestClients.Models;
using Serilog.Core;
using Xunit;

namespace SchoolRestClients.Tests
{
    public class ClientTests : IDisposable
    {
        private readonly StandIn StandIn = new StandIn();

        public void Dispose()
        {
            StandIn.Dispose();
        }

        [Fact]
        public void GetChild_ReadsProfile_ThenServesItFromCache()
        {
            var client = new ChildClient(StandIn.BaseUrl, StandIn.Token, Logger.None);

            var child = client.GetChild(StandIn.Anna);
            Assert.Equal("Anna", child.FirstName);
            Assert.Equal(Gender.Female, child.Gender);
            Assert.Equal(new DateTime(2014, 3, 5), child.Birthdate);
            Assert.Equal(250.5m, child.Balance);
            // The URL is the one stored in customers.json, carried through unchanged rather than
            // rebuilt from BaseUrl.
            Assert.Equal("http://127.0.0.1/api/photos/anna.png", Assert.Single(child.Photos).Url);

            // The stored profile changes after the first read, so getting "Anna" again proves the
            // second GetChild is answered from the client's cache.
            StandIn.Service.Customers[StandIn.Anna]["first_name"] = "Changed";
            Assert.Equal("Anna", client.GetChild(StandIn.Anna).FirstName);

            Assert.ThrowsAny<Exception>(() => client.GetChild(Guid.NewGuid()));
            // A new client is used so that no cached profile can answer.
            Assert.ThrowsAny<Exception>(() => new ChildClient(StandIn.BaseUrl, "wrong", Logger.None).GetChild(StandIn.Anna));
        }

        [Fact]
        public void LockCard_BlocksCard_AndCachesTheBlockedProfile_FalseForUnknownPupil()
        {
            var client = new ChildClient(StandIn.BaseUrl, StandIn.Token, Logger.None);

            Assert.True(client.LockCard(StandIn.Anna));
            Assert.True((bool)StandIn.Service.Customers[StandIn.Anna]["card_blocked"]!);

            // With the pupil removed, any new request would get 404, so a blocked card here shows
            // LockCard cached the profile the lock route returned.
            StandIn.Service.Customers.Remove(StandIn.Anna);
            Assert.True(client.GetChild(StandIn.Anna).CardBlocked);

            Assert.False(client.LockCard(Guid.NewGuid()));
        }

        [Fact]
        public void SendOrder_DeliversOrders_FalseForUnknownPupil()
        {
            var client = new OrderClient(StandIn.BaseUrl, StandIn.Token, Logger.None);
            var order = new Order
            {
                IikoId = "order-1",
                CheckoutOrderNumber = 12,
                CreatedAt = DateTime.Now,
                Total = 95m,
                Items =
                {
                    new Position { Product = new Product { IikoId = "soup", Name = "Soup", Description = "" }, Amount = 1 },
                    new Position { Product = new Product { IikoId = "bun", Name = "Bun", Description = "" }, Amount = 2 },
                },
            };

            Assert.True(client.SendOrder(new List<Order> { order }, StandIn.Anna));
            // Orders is only filled by the orders route, so exactly one entry proves one delivered
            // order.
            var sent = Assert.Single(StandIn.Service.Orders[StandIn.Anna])!;
            Assert.Equal(95m, (decimal)sent["total"]!);
            // These paths fix the JSON names the client must write: items, product.iiko_id and
            // amount.
            Assert.Equal("bun", (string)sent["items"]![1]!["product"]!["iiko_id"]!);
            Assert.Equal(2, (int)sent["items"]![1]!["amount"]!);

            Assert.False(client.SendOrder(new List<Order> { order }, Guid.NewGuid()));
        }

        [Fact]
        public void SetActiveStatus_MarksPluginActive_FalseWhenNothingListens()
        {
            var client = new StatusClient(StandIn.BaseUrl, StandIn.Token, Logger.None);

            Assert.True(client.SetActiveStatus());
            Assert.True(StandIn.Service.Active);

            // Once the app is stopped nothing listens on the port, so the request cannot connect
            // and false is expected; Dispose later stops the app a second time.
            StandIn.Service.App.StopAsync().Wait();
            Assert.False(client.SetActiveStatus());
        }

        [Fact]
        public void SendStores_ReplacesTheStoreList()
        {
            var client = new StoreClient(StandIn.BaseUrl, StandIn.Token, Logger.None);
            var stores = new List<Store>
            {
                new Store { IikoId = "store-1", Name = "Kitchen" },
                new Store { IikoId = "store-2", Name = "Buffet" },
            };

            Assert.True(client.SendStores(stores));
            Assert.Equal(2, StandIn.Service.Stores.Count);
            Assert.Equal("store-2", (string)StandIn.Service.Stores[1]!["iiko_id"]!);
            Assert.Equal("Buffet", (string)StandIn.Service.Stores[1]!["name"]!);
        }
    }
}
