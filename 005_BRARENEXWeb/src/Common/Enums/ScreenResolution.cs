/*
 * Holds four short screen-size codes as static strings. The static constructor assigns them before
 * the class is first used, so markup code can use the names instead of repeating the literals.
 */
namespace BRARENEX.Web.Common.Enums
{
    using System.Runtime.CompilerServices;

    public static class ScreenResolution
    {
        public static string ExtraSmall;
        public static string Small;
        public static string Medium;
        public static string Large;

        /// <summary>
        /// The static constructor runs once, before any member of the class is first accessed, and
        /// assigns all four fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ScreenResolution()
        {
            ExtraSmall = "xs";
            Small = "sm";
            Medium = "md";
            Large = "lg";
        }
    }
}
