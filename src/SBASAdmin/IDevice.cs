/*
 * Interface whose single method, GetIdentifier, returns a string identifier.
 */
namespace SBASAdmin
{
    public interface IDevice
    {
        string GetIdentifier();
    }
}
