// Stand-in for FFImageLoading.Transformations (package not served): the transformations the app puts
// on its images, carrying their settings; the text screen draws no pixels.
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation
    {
        public double BorderSize { get; set; }
        public string BorderHexColor { get; set; }
        public string Key => $"CircleTransformation,borderSize={BorderSize},borderHexColor={BorderHexColor}";
    }

    public class GrayscaleTransformation : ITransformation
    {
        public string Key => "GrayscaleTransformation";
    }
}
