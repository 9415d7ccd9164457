namespace Norvivia.C4.SimpleInterfaces
{
    /// <summary>
    /// Has no members here; IDriverRepository.LoadDrivers returns a list of them.
    /// </summary>
    public class SimpleDriver
    {
    }
}
