// Stand-in for Aspose.Slides written from the calls in src/: the file format a presentation is saved in.
namespace Aspose.Slides.Export
{
    public enum SaveFormat
    {
        Pptx
    }
}
