using System;
using SchoolRestClients.Models;

// ReSharper disable EventExceptionNotDocumented

#nullable enable
namespace SchoolRestClients.Clients
{
    /// <summary>
    /// Pupil lookups and card locking against the payment service.
    /// </summary>
    public interface IChildClient
    {
        /// <summary>
        /// Throws when the profile cannot be obtained from cache or server.
        /// </summary>
        Child GetChild(Guid customerId); //получение информации о ребенке

        bool LockCard(Guid customerId);
    }
}
