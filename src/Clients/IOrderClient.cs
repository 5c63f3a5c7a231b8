/*
 * Sends a customer's orders to the server and returns a success flag.
 */
using System;
using System.Collections.Generic;
using SchoolRestClients.Models;


namespace SchoolRestClients.Clients
{
    public interface IOrderClient
    {
        bool SendOrder(List<Order> ordersList, Guid customerId);
    }
}
