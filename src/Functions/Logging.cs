/*
 * Sends debug, info, warning and error messages to the plugin's shared Plugin.SELogger, with one
 * static method per level.
 */
namespace SimpleElevators.Functions;

public static class Logging
{
    public static void LogDebug(string debug) => Plugin.SELogger.LogDebug(debug);
    public static void LogInfo(string info) => Plugin.SELogger.LogInfo(info);
    public static void LogWarning(string warning) => Plugin.SELogger.LogWarning(warning);
    public static void LogError(string error) => Plugin.SELogger.LogError(error);
}
