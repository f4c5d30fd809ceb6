/*
 * Describes RSA PKCS#1 signing with SHA-1 for CryptoConfig-based signing code: the constructor
 * names the key, digest, formatter and deformatter types, and both factory methods wrap the given
 * key in the matching PKCS#1 object with its hash set to SHA1.
 */
using System.Security.Cryptography;

namespace Dpn
{
    //classe slouží pro vytvoření RSA podpisu
    public class RSAPKCS1SHA1SignatureDescription : SignatureDescription
    {
        /// <summary>
        /// Given to both formatter and deformatter, so signing and verifying use the same digest
        /// that DigestAlgorithm names.
        /// </summary>
        private readonly string _hashAlgorithm;

        public RSAPKCS1SHA1SignatureDescription()
        {
            KeyAlgorithm = typeof(RSACryptoServiceProvider).FullName;
            DigestAlgorithm = typeof(SHA1Managed).FullName;
            FormatterAlgorithm = typeof(RSAPKCS1SignatureFormatter).FullName;
            DeformatterAlgorithm = typeof(RSAPKCS1SignatureDeformatter).FullName;
            _hashAlgorithm = "SHA1";
        }

        //vytvoření objektu pro verifikaci podpisu
        public override AsymmetricSignatureDeformatter CreateDeformatter(AsymmetricAlgorithm key)
        {
            // A null key is rejected before any object is built, in both factory methods.
            if (key == null)
            {
                throw new System.ArgumentNullException("key");
            }
            var item = new RSAPKCS1SignatureDeformatter(key);
            item.SetHashAlgorithm(_hashAlgorithm);
            return item;
        }
        //vytvoření podpisu
        public override AsymmetricSignatureFormatter CreateFormatter(AsymmetricAlgorithm key)
        {
            if (key == null)
            {
                throw new System.ArgumentNullException(nameof(key));
            }
            var item = new RSAPKCS1SignatureFormatter(key);
            item.SetHashAlgorithm(_hashAlgorithm);
            return item;
        }
    }
}
