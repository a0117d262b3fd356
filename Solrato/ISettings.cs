/*
 * Lets shared code ask the platform to open its location services settings.
 */
namespace Solrato
{
    public interface ISettings
    {
        void OpenLocationServicesSettings();
    }
}
