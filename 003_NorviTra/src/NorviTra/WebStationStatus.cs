using System.Drawing;

namespace NorviTra
{
    /// <summary>State of the website button while the network is tested before the site opens.</summary>
    public static class WebStationStatus
    {
        /// <summary>True while a test is running, so the button is not tested twice.</summary>
        public static bool ButtonIsTestNetwork;

        /// <summary>The result of the last test of the website.</summary>
        public static bool StaticState;

        /// <summary>The button's colour once the test is over (light blue).</summary>
        public static Color Default = Color.LightBlue;
    }
}
