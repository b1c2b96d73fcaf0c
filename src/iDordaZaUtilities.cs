namespace AlriLia
{
    /// <summary>
    /// Marks this library's assembly: its folder holds the Teigha modules and the plot styles.
    /// </summary>
    public class iDordaZaUtilities
    {
    }
}
