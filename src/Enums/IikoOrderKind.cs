namespace SchoolRestClients.Enums
{
    // Тип продажи:
    // Buffet Stock = 0
    // Paid Stock = 1
    // Social Stock = 2
    // Subsidized Stock = 3
    public enum IikoOrderKind : int
    {
        /// <summary>
        /// Numbers 0 to 3 match the sale types listed above.
        /// </summary>
        Buffet = default,
        Paid,
        Social,
        Subsidized,
    }
}
