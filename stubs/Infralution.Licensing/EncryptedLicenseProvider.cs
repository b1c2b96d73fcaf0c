// Stand-in for the commercial Infralution.Licensing library, which no registry here serves.
// It always refuses: no licence parameters, file, key, setting or date makes it grant a licence.
namespace Infralution.Licensing
{
    /// <summary>
    /// A licence granted by the provider. The stand-in never creates one.
    /// </summary>
    public class EncryptedLicense
    {
        private EncryptedLicense()
        {
        }
    }

    /// <summary>
    /// Checks a licence file against the product's licence parameters.
    /// </summary>
    public class EncryptedLicenseProvider
    {
        /// <summary>
        /// Always returns null, meaning no valid licence, whatever it is given.
        /// </summary>
        public EncryptedLicense GetLicense(string licenseParameters, string licenseFile)
        {
            return null;
        }
    }
}
