/*
 * Holds an input and an output string. Constructing one adds it to the given piece's Conversions
 * list, and a nested class holds the matching config entries.
 */
using BepInEx.Configuration;
using JetBrains.Annotations;

namespace SimpleElevators.Functions;

[PublicAPI]
public class Conversion
{
    public string Input;
    public string Output;
    internal ConversionConfig config = null!;

    public Conversion(BuildPiece conversionPiece) { conversionPiece.Conversions.Add(this); }

    internal class ConversionConfig
    {
        public ConfigEntry<string> input = null!;
        public ConfigEntry<string> output = null!;
    }
}
