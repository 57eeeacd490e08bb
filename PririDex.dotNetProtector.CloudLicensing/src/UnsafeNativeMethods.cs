/*
 * Declares the cdecl entry points of the native SLicenseClient library. Every buffer is passed as
 * a raw byte pointer, so callers must pin their arrays for the whole call. The native code writes
 * its results into caller-supplied buffers.
 */
using System.Runtime.InteropServices;

namespace PririDex.dotNetProtector.CloudLicensing
{
	/// <summary>
	/// Entry points of the native license client, SLicenseClient (libSLicenseClient.so under Mono).
	/// </summary>
	internal static unsafe class UnsafeNativeMethods
	{
		/// <summary>
		/// The name has no prefix or extension, so the runtime resolves the platform file name.
		/// </summary>
		private const string Library = "SLicenseClient";

		/// <summary>
		/// The version is passed as two ushorts, so each part loses all but its low 16 bits. The
		/// block is written into licenseInfo, which the tests expect to be 128 bytes.
		/// </summary>
		[DllImport( Library, CallingConvention = CallingConvention.Cdecl )]
		internal static extern void SLicenseClient_BuildCloudLicenseA__FUC6AGUC3AGUC3AEPBDK2UC2DEEC1PAUC0Y09K2DEEXZ( byte* publisherId, byte* licenseId, byte* appName, ushort major, ushort minor, byte* licenseInfos, byte* keyset, byte* licenseInfo );

		/// <summary>
		/// Decode has the same signature and reverses this mapping when given the same keyset.
		/// </summary>
		[DllImport( Library, CallingConvention = CallingConvention.Cdecl )]
		internal static extern uint SLicenseClient_Encode__F2K2DEE0K2DEEZ( byte* keyset, uint number );

		[DllImport( Library, CallingConvention = CallingConvention.Cdecl )]
		internal static extern uint SLicenseClient_Decode__F2K2DEE0K2DEEZ( byte* keyset, uint number );

		/// <summary>
		/// The length tells the native code how much of extendedKeyset it may read.
		/// </summary>
		[DllImport( Library, CallingConvention = CallingConvention.Cdecl )]
		internal static extern int SLicenseClient_ExtractPublisherKey__F2PBDHPAD2ZZ( byte* extendedKeyset, int length, byte* buffer );

		/// <summary>
		/// The key text is written into buffer, and the tests read 30 characters from it.
		/// </summary>
		[DllImport( Library, CallingConvention = CallingConvention.Cdecl )]
		internal static extern void SLicenseClient_EncodeProductKey__F3K0K2DEET2DEE0XZ( uint licenseNumber, byte* keyset, byte* buffer );

		/// <summary>
		/// The 64-bit data value is folded into the key, so different data gives a different key.
		/// </summary>
		[DllImport( Library, CallingConvention = CallingConvention.Cdecl )]
		internal static extern void SLicenseClient_EncodeProductKey__F4K0K_K2DEET2DEE0XZ( uint licenseNumber, ulong data, byte* keyset, byte* buffer );
	}
}
