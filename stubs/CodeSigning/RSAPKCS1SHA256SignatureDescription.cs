// Stands in for System.Deployment.Internal.CodeSigning.RSAPKCS1SHA256SignatureDescription, the
// .NET Framework class (System.Core) that Mono lacks: PKCS#1 v1.5 RSA signatures over SHA-256.
// Compiled into the programs, which prefer it to the reference assembly's type (warning CS0436).
using System.Security.Cryptography;

namespace System.Deployment.Internal.CodeSigning
{
    public sealed class RSAPKCS1SHA256SignatureDescription : SignatureDescription
    {
        public RSAPKCS1SHA256SignatureDescription()
        {
            KeyAlgorithm = typeof(RSACryptoServiceProvider).FullName;
            DigestAlgorithm = typeof(SHA256Managed).FullName;
            FormatterAlgorithm = typeof(RSAPKCS1SignatureFormatter).FullName;
            DeformatterAlgorithm = typeof(RSAPKCS1SignatureDeformatter).FullName;
        }

        public override AsymmetricSignatureDeformatter CreateDeformatter(AsymmetricAlgorithm key)
        {
            var item = new RSAPKCS1SignatureDeformatter(key);
            item.SetHashAlgorithm("SHA256");
            return item;
        }

        public override AsymmetricSignatureFormatter CreateFormatter(AsymmetricAlgorithm key)
        {
            var item = new RSAPKCS1SignatureFormatter(key);
            item.SetHashAlgorithm("SHA256");
            return item;
        }
    }
}
