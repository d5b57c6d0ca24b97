// Stand-in for Aspose.Pdf written from the calls in src/: the licence, which this stand-in never has.
namespace Aspose.Pdf
{
    /// <summary>
    /// Accepts no licence file and no key: setting one changes nothing, and Document.IsLicensed stays false.
    /// </summary>
    public class License
    {
        public void SetLicense(string licenseName)
        {
        }
    }
}
