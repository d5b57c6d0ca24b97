// Stand-in for Aspose.Slides written from the calls in src/: a licence that is never granted.
namespace Aspose.Slides
{
    /// <summary>
    /// Accepts no file and no key: SetLicense stores nothing and IsLicensed is always false.
    /// </summary>
    public class License
    {
        public void SetLicense(string licenseName)
        {
        }

        public bool IsLicensed()
        {
            return false;
        }
    }
}
