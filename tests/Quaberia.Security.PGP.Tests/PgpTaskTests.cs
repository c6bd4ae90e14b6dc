using System;
using System.IO;
using Org.BouncyCastle.Bcpg;
using Org.BouncyCastle.Bcpg.OpenPgp;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Security.PGP.Tasks;
using Quaberia.Tests.Shared;
using static Quaberia.Tests.Shared.TestFiles;
using Xunit;

namespace Quaberia.Security.PGP.Tests
{
    public class PgpTaskTests
    {
        private const string Records = "id,name\r\n1,Ann\r\n2,Bob\r\n";

        /// <summary>Writes an RSA key pair as armored public and secret key rings and saves a PGP connection to them.</summary>
        private static ConnectionPointer<PGPKeys> SaveKeys(string folder, string passphrase)
        {
            var generator = new RsaKeyPairGenerator();
            generator.Init(new RsaKeyGenerationParameters(BigInteger.ValueOf(0x10001), new SecureRandom(), 2048, 12));
            var pair = new PgpKeyPair(PublicKeyAlgorithmTag.RsaGeneral, generator.GenerateKeyPair(), DateTime.UtcNow);
            var rings = new PgpKeyRingGenerator(PgpSignature.DefaultCertification, pair, "test@example.com", SymmetricKeyAlgorithmTag.Aes256, passphrase.ToCharArray(), true, null, null, new SecureRandom());
            using (var file = File.Create(Path.Combine(folder, "public.asc"))) using (var output = new ArmoredOutputStream(file)) rings.GeneratePublicKeyRing().Encode(output);
            using (var file = File.Create(Path.Combine(folder, "secret.asc"))) using (var output = new ArmoredOutputStream(file)) rings.GenerateSecretKeyRing().Encode(output);
            var keys = new PGPKeys { Title = "keys " + folder, PublicKey = FileValue(Path.Combine(folder, "public.asc")), PrivateKey = FileValue(Path.Combine(folder, "secret.asc")), SecretKey = "secret" };
            WorkflowHost.InitDatabases();
            using (var service = new ConnectionService()) service.SaveConnection(keys);
            return new ConnectionPointer<PGPKeys>(keys);
        }

        [Fact]
        public void AFileIsEncryptedAndDecryptedBack()
        {
            var folder = WorkflowHost.NewFolder("pgp");
            var keys = SaveKeys(folder, "secret");
            File.WriteAllText(Path.Combine(folder, "data.csv"), Records);
            Directory.CreateDirectory(Path.Combine(folder, "out"));

            var run = WorkflowHost.SaveAndRun("pgp", null,
                new EncryptFile { ConnectionPointer = keys, InputFile = FileValue(Path.Combine(folder, "data.csv")), OutputFile = FileValue(Path.Combine(folder, "data.pgp")), Armor = true, WithIntegrityCheck = true },
                new DecryptFile { ConnectionPointer = keys, InputFile = FileValue(Path.Combine(folder, "data.pgp")), OutputFile = FileValue(Path.Combine(folder, "out")) });

            Assert.True(run.Log.Errors.Count == 0, string.Join("\n", run.Log.Errors));
            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            var encrypted = File.ReadAllText(Path.Combine(folder, "data.pgp"));
            Assert.StartsWith("-----BEGIN PGP MESSAGE-----", encrypted);
            Assert.DoesNotContain("Ann", encrypted);
            Assert.Equal(Records, File.ReadAllText(Path.Combine(folder, "out", "data.pgp")));
        }

        [Fact]
        public void AWrongPassphraseOrNoInputFailsAndWritesNothing()
        {
            var folder = WorkflowHost.NewFolder("pgp-bad");
            var keys = SaveKeys(folder, "other");
            File.WriteAllText(Path.Combine(folder, "data.csv"), Records);

            var run = WorkflowHost.SaveAndRun("pgp-bad", null,
                new EncryptFile { ConnectionPointer = keys, InputFile = FileValue(Path.Combine(folder, "data.csv")), OutputFile = FileValue(Path.Combine(folder, "data.pgp")) },
                new DecryptFile { ConnectionPointer = keys, InputFile = FileValue(Path.Combine(folder, "data.pgp")), OutputFile = FileValue(Path.Combine(folder, "plain.csv")) },
                new EncryptFile { ConnectionPointer = keys });

            Assert.Equal(new[] { ResultCode.Success, ResultCode.Fail, ResultCode.Fail }, new[] { run.Workflow.Tasks[0].LastResult, run.Workflow.Tasks[1].LastResult, run.Workflow.Tasks[2].LastResult });
            Assert.Equal("", File.ReadAllText(Path.Combine(folder, "plain.csv")));
            Assert.Contains(run.Log.Errors, e => e.Contains("Input file not set"));
        }
    }
}
