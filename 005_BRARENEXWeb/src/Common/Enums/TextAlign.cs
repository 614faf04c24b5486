/*
 * Exposes four text-alignment values as static strings, assigned by the static constructor before
 * first use. The values match the keywords of the CSS text-align property.
 */
namespace BRARENEX.Web.Common.Enums
{
    using System.Runtime.CompilerServices;

    public static class TextAlign
    {
        public static string Right;
        public static string Left;
        public static string Justify;
        public static string Center;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static TextAlign()
        {
            Right = "right";
            Left = "left";
            Justify = "justify";
            Center = "center";
        }
    }
}
