/*
 * Reads the extended keyset file named as the only argument and checks that a publisher key can be
 * extracted from it. It then runs each CloudLicensingClient job on license number 1001, passing
 * the same keyset bytes to every call. It exits with 2 on a wrong argument count, 1 when no
 * publisher key comes out, and 0 otherwise.
 */
using System;
using System.IO;
using System.Reflection;
using PririDex.dotNetProtector.CloudLicensing;

namespace CloudLicensingExample
{
	/// <summary>
	/// Runs each job of CloudLicensingClient on the extended keyset file named on the command line.
	/// </summary>
	static class Program
	{
		static int Main( string[] args )
		{
			if ( args.Length != 1 )
			{
				Console.WriteLine( "Usage: mono Example.exe <extended keyset file>" );
				return 2;
			}

			byte[] keyset = File.ReadAllBytes( args[ 0 ] );
			byte[] publisherKey = CloudLicensingClient.ExtractPublisherKey( keyset );
			if ( publisherKey == null )
			{
				Console.WriteLine( "ExtractPublisherKey gave null: {0} is not an extended keyset.", args[ 0 ] );
				return 1;
			}
			Console.WriteLine( "Publisher key: {0} bytes", publisherKey.Length );

			uint number = 1001;
			// Decoding with the same keyset is expected to give back 1001, so the printed pair
			// checks the round trip.
			uint encoded = CloudLicensingClient.EncodeLicenseNumber( number, keyset );
			Console.WriteLine( "License number {0}: encoded 0x{1:X8}, decoded {2}", number, encoded, CloudLicensingClient.DecodeLicenseNumber( encoded, keyset ) );
			// The key comes back as a fixed 30-character string padded with '\0', so the padding
			// is trimmed before printing.
			Console.WriteLine( "Product key: {0}", CloudLicensingClient.EncodeProductKey( number, keyset ).TrimEnd( '\0' ) );
			Console.WriteLine( "Product key with data 0x0123456789ABCDEF: {0}", CloudLicensingClient.EncodeProductKey( number, 0x0123456789ABCDEFUL, keyset ).TrimEnd( '\0' ) );

			// The tests expect a 128-byte block.
			byte[] block = CloudLicensingClient.CreateCloudLicense(
				new Guid( "5b0c6e7a-1d2f-4c3b-8a9e-0f1e2d3c4b5a" ).ToByteArray(),
				new Guid( "c1a2b3d4-e5f6-4a7b-9c8d-7e6f5a4b3c2d" ).ToByteArray(),
				new AssemblyName( "MyProduct, Version=2.1.0.0" ),
				new Guid( "00000102-0000-0000-0100-b5260000000a" ).ToByteArray(),
				keyset );
			// BitConverter separates bytes with dashes, and removing them leaves one hex string.
			Console.WriteLine( "License block: {0}", BitConverter.ToString( block ).Replace( "-", "" ) );
			return 0;
		}
	}
}
