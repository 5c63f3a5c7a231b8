/*
 * Marks the client as active on the server, returning a success flag.
 */
namespace SchoolRestClients.Clients
{
    public interface IStatusClient
    {
        bool SetActiveStatus();
    }
}
