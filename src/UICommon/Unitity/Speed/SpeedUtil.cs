using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace MovieMaker.UICommon.Unitity.Speed
{
    /// <summary>
    /// Reads the speed of a clip from its Resource: "speed:path" for a clip played at another speed (a
    /// negative speed plays it backwards), a plain path (a Windows one included) for speed 1.
    /// </summary>
    public static class SpeedUtil
    {
        private static readonly Regex _SpeedPrefix = new Regex(@"^(-?\d+(?:\.\d+)?):");

        /// <summary>
        /// The size of the speed, whatever its direction.
        /// </summary>
        public static double GetSpeedValue(string resource)
        {
            return Math.Abs(GetSpeed(resource));
        }

        public static bool GetIsReverse(string resource)
        {
            return GetSpeed(resource) < 0;
        }

        private static double GetSpeed(string resource)
        {
            var match = _SpeedPrefix.Match(resource ?? string.Empty);
            return match.Success ? double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) : 1;
        }
    }
}
