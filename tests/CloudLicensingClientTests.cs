/*
 * Exercises CloudLicensingClient against a keyset file copied next to the test assembly. Each test
 * checks the shape of a result and that it changes with the keyset, the data or the version.
 * OtherKeyset gives a keyset that differs only in its first byte.
 */
using System;
using System.IO;
using System.Reflection;
using PririDex.dotNetProtector.CloudLicensing;
using Xunit;

namespace MyLicenses.Tests
{
    public class CloudLicensingClientTests
    {
        /// <summary>
        /// The keyset is read from BaseDirectory rather than the working directory, which another
        /// test changes.
        /// </summary>
        static readonly byte[] Keyset = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dotNetProtector.Keyset"));

        static byte[] OtherKeyset()
        {
            // The array is cloned so the shared Keyset stays intact for the other tests.
            byte[] other = (byte[])Keyset.Clone();
            // XOR with 0xFF flips every bit of byte 0, so exactly one byte differs.
            other[0] ^= 0xFF;
            return other;
        }

        [Fact]
        public void ExtractPublisherKey_gives_the_key_or_null_when_extraction_fails()
        {
            Assert.Equal(272, CloudLicensingClient.ExtractPublisherKey(Keyset).Length);
            // Only the first 100 bytes are kept, too few for extraction, which must then give
            // null.
            byte[] tooShort = new byte[100];
            Array.Copy(Keyset, tooShort, tooShort.Length);
            Assert.Null(CloudLicensingClient.ExtractPublisherKey(tooShort));
        }

        [Fact]
        public void LicenseNumber_decodes_back_and_depends_on_the_keyset()
        {
            uint encoded = CloudLicensingClient.EncodeLicenseNumber(1001, Keyset);
            Assert.Equal(1001u, CloudLicensingClient.DecodeLicenseNumber(encoded, Keyset));
            Assert.NotEqual(encoded, CloudLicensingClient.EncodeLicenseNumber(1001, OtherKeyset()));
        }

        [Fact]
        public void ProductKey_is_30_characters_of_text_and_padding()
        {
            string key = CloudLicensingClient.EncodeProductKey(1001, Keyset);
            Assert.Equal(30, key.Length);
            // The key begins with text and is padded to 30 characters, and a repeated call must
            // give the same key.
            Assert.NotEqual('\0', key[0]);
            Assert.Equal(key, CloudLicensingClient.EncodeProductKey(1001, Keyset));
        }

        [Fact]
        public void ProductKey_with_data_changes_with_the_data()
        {
            string key = CloudLicensingClient.EncodeProductKey(1001, 1UL, Keyset);
            Assert.Equal(30, key.Length);
            Assert.NotEqual(key, CloudLicensingClient.EncodeProductKey(1001, 2UL, Keyset));
        }

        [Fact]
        public void CloudLicense_is_a_128_byte_block_that_keeps_the_low_16_bits_of_the_version()
        {
            byte[] id = Guid.NewGuid().ToByteArray();
            // One Guid serves as every id, so only the version changes between calls.
            Func<string, byte[]> build = version => CloudLicensingClient.CreateCloudLicense(id, id, new AssemblyName("MyProduct, Version=" + version), id, Keyset);

            // The minor part 70000 overflows a ushort: 70000 - 65536 = 4464, so it must match
            // "1.4464" and differ from "1.4465".
            byte[] block = build("1.70000");
            Assert.Equal(128, block.Length);
            Assert.Equal(block, build("1.4464"));
            Assert.NotEqual(block, build("1.4465"));
        }
    }
}
