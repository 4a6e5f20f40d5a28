namespace Evmera
{
    /// <summary>
    /// Converts measured values to the integer units the ad service takes.
    /// </summary>
    internal static class Converter
    {
        // fractions are sent as percents
        public static int ToRequestInt(float value)
        {
            return (int)System.Math.Round(value * 100f);
        }

        public static long SecondsToMilliseconds(float seconds)
        {
            return (long)System.Math.Round(seconds * 1000f);
        }
    }
}
