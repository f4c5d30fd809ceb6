using System.Security.Cryptography;

namespace ePodani.Encryption
{
    //classe slouží pro vytvoření RSA podpisu se SHA-512
    public class RSAPKCS1SHA512SignatureDescription : SignatureDescription
    {
        private readonly string _hashAlgorithm;

        /// <summary>
        /// Describes PKCS#1 v1.5 RSA signatures over SHA-512; every formatter and deformatter it
        /// creates is set to the same hash name.
        /// </summary>
        public RSAPKCS1SHA512SignatureDescription()
        {
            KeyAlgorithm = typeof(RSACryptoServiceProvider).FullName;
            DigestAlgorithm = typeof(SHA512Managed).FullName;
            FormatterAlgorithm = typeof(RSAPKCS1SignatureFormatter).FullName;
            DeformatterAlgorithm = typeof(RSAPKCS1SignatureDeformatter).FullName;
            _hashAlgorithm = "SHA512";
        }

        //vytvoření objektu pro verifikaci podpisu
        public override AsymmetricSignatureDeformatter CreateDeformatter(AsymmetricAlgorithm key)
        {
            if (key == null)
            {
                throw new System.ArgumentNullException(nameof(key));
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
