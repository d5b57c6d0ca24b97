// Stand-in for Aspose.Words written from the calls in src/: the licence, which this replacement never has.
namespace Aspose.Words
{
    public class License
    {
        /// <summary>
        /// Accepts no file and no key: nothing is read or kept, so IsLicensed stays false.
        /// </summary>
        public void SetLicense(string licenseName)
        {
        }

        public bool IsLicensed => false;
    }
}
