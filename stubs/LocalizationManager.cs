// Stand-in for LocalizationManager: the plug-in ships no translation files, so Load has nothing to add.
namespace LocalizationManager;

public static class Localizer
{
    public static void Load()
    {
    }
}
