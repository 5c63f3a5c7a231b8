/*
 * Paid state of a child; without a string converter these travel in JSON as integers: ON 0, OFF 1,
 * DISABLE 2.
 */
namespace SchoolRestClients.Enums
{
    public enum ChildItemPaid: int
    {
        ON = default,
        OFF,
        DISABLE,
    }
}
