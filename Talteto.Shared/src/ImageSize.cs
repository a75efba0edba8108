/*
 * Seven image size codes as lowercase strings, from xxs up to xxl, listed from smallest name to
 * largest.
 */
namespace Talteto.Shared
{
    public static class ImageSize
    {
        public const string Xxs = "xxs";
        public const string Xs = "xs";
        public const string S = "s";
        public const string M = "m";
        public const string L = "l";
        public const string Xl = "xl";
        public const string Xxl = "xxl";
    }
}
