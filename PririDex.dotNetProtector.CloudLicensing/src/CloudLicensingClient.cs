/*
 * Wraps native license routines so managed callers can pass byte arrays and get back license
 * blobs, encoded numbers, publisher keys and product key strings. Every static method follows the
 * same steps: pin each input and output array with a GCHandle, take the address of element 0, pass
 * those raw pointers to one UnsafeNativeMethods call, free the handles, then return the output
 * buffer or value. Output buffers are allocated here at fixed sizes, so the native side must not
 * write past them. The static methods share no state with each other or with the instance fields
 * the constructor sets.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace PririDex.dotNetProtector.CloudLicensing
{
	public class CloudLicensingClient
	{
		public CloudLicensingClient( string url, byte[] publisherKey )
		{
			// Appends a terminating NUL so the bytes form a C-style string; Encoding.ASCII turns
			// any non-ASCII character into '?'.
			this._url = System.Text.Encoding.ASCII.GetBytes( url + '\0' );
			// Stores a reference to the caller's array, so later changes to that array are visible
			// here.
			this._publisherKey = publisherKey;
		}

		public static unsafe byte[] CreateCloudLicense( byte[] PublisherId, byte[] LicenseId, AssemblyName Name, byte[] LicenseInfos, byte[] Keyset )
		{
			byte[] licInfo = null;
			byte[] appName = null;
			IntPtr ptrLicInfo;
			IntPtr ptrLicInfos;
			IntPtr ptrAppName;
			IntPtr ptrKeyset;
			IntPtr ptrLicId;
			IntPtr ptrPubId;
			GCHandle hLicInfo;
			GCHandle hLicInfos;
			GCHandle hAppName;
			GCHandle hKeyset;
			GCHandle hLicId;
			GCHandle hPubId;

			// Fixed 128-byte output buffer that the native builder fills and that is returned as
			// the license.
			licInfo = new byte[ 128 ];

			hPubId = GCHandle.Alloc( PublisherId, GCHandleType.Pinned );
			hLicId = GCHandle.Alloc( LicenseId, GCHandleType.Pinned );
			hKeyset = GCHandle.Alloc( Keyset, GCHandleType.Pinned );
			hLicInfos = GCHandle.Alloc( LicenseInfos, GCHandleType.Pinned );
			hLicInfo = GCHandle.Alloc( licInfo, GCHandleType.Pinned );

			ptrLicInfo = Marshal.UnsafeAddrOfPinnedArrayElement( licInfo, 0 );
			ptrLicInfos = Marshal.UnsafeAddrOfPinnedArrayElement( LicenseInfos, 0 );
			ptrKeyset = Marshal.UnsafeAddrOfPinnedArrayElement( Keyset, 0 );

			// Only the assembly's simple name and the Major and Minor parts of its version are
			// used; the name goes to native code as UTF-8 with a trailing NUL.
			appName = System.Text.Encoding.UTF8.GetBytes( Name.Name + '\0' );
			hAppName = GCHandle.Alloc( appName, GCHandleType.Pinned );

			ptrAppName = Marshal.UnsafeAddrOfPinnedArrayElement( appName, 0 );
			ptrLicId = Marshal.UnsafeAddrOfPinnedArrayElement( LicenseId, 0 );
			ptrPubId = Marshal.UnsafeAddrOfPinnedArrayElement( PublisherId, 0 );

			UnsafeNativeMethods.SLicenseClient_BuildCloudLicenseA__FUC6AGUC3AGUC3AEPBDK2UC2DEEC1PAUC0Y09K2DEEXZ
				(
				(byte*)ptrPubId,
				(byte*)ptrLicId,
				(byte*)ptrAppName,
				(ushort)Name.Version.Major,
				(ushort)Name.Version.Minor,
				(byte*)ptrLicInfos,
				(byte*)ptrKeyset,
				(byte*)ptrLicInfo
				);

			// The handles are freed only after the native call returns, because the pointers stay
			// valid only while the arrays are pinned.
			hLicInfo.Free();
			hKeyset.Free();
			hLicInfos.Free();
			hLicId.Free();
			hPubId.Free();
			hAppName.Free();

			return ( licInfo );
		}

		/// <summary>
		/// Pins the keyset just for the native call and returns the native result unchanged;
		/// DecodeLicenseNumber uses the same steps with the decode entry point.
		/// </summary>
		public static unsafe uint EncodeLicenseNumber( uint number, byte[] Keyset )
		{
			uint retour;
			IntPtr ptrKeyset;
			GCHandle hKeyset;

			hKeyset = GCHandle.Alloc( Keyset, GCHandleType.Pinned );
			ptrKeyset = Marshal.UnsafeAddrOfPinnedArrayElement( Keyset, 0 );

			retour = UnsafeNativeMethods.SLicenseClient_Encode__F2K2DEE0K2DEEZ( (byte*)ptrKeyset, number );

			hKeyset.Free();
			return retour;
		}

		public static unsafe uint DecodeLicenseNumber( uint number, byte[] Keyset )
		{
			uint retour;
			IntPtr ptrKeyset;
			GCHandle hKeyset;

			hKeyset = GCHandle.Alloc( Keyset, GCHandleType.Pinned );
			ptrKeyset = Marshal.UnsafeAddrOfPinnedArrayElement( Keyset, 0 );

			retour = UnsafeNativeMethods.SLicenseClient_Decode__F2K2DEE0K2DEEZ( (byte*)ptrKeyset, number );

			hKeyset.Free();
			return retour;
		}
		
		public static unsafe byte[] ExtractPublisherKey( byte[] ExtendedKeyset )
		{
			byte[] buffer = null;
			int retour;
			IntPtr ptrExtKeyset;
			IntPtr ptrbuffer;
			GCHandle hExtKeyset;
			GCHandle hbuffer;

			// Fixed 272-byte output buffer for the extracted key.
			buffer = new byte[ 272 ];

			hbuffer = GCHandle.Alloc( buffer, GCHandleType.Pinned );
			hExtKeyset = GCHandle.Alloc( ExtendedKeyset, GCHandleType.Pinned );
			ptrbuffer = Marshal.UnsafeAddrOfPinnedArrayElement( buffer, 0 );
			ptrExtKeyset = Marshal.UnsafeAddrOfPinnedArrayElement( ExtendedKeyset, 0 );
			
			retour = UnsafeNativeMethods.SLicenseClient_ExtractPublisherKey__F2PBDHPAD2ZZ( (byte*)ptrExtKeyset, ExtendedKeyset.Length, (byte*)ptrbuffer );

			hExtKeyset.Free();
			hbuffer.Free();

			// A nonzero native status yields null; only a zero status returns the filled buffer.
			return ( retour != 0 ? null : buffer );
		}

		public static unsafe string EncodeProductKey( uint LicenseNumber, byte[] Keyset )
		{
			byte[] buffer = null;
			string retour;
			IntPtr ptrKeyset;
			IntPtr ptrbuffer;
			GCHandle hKeyset;
			GCHandle hbuffer;

			buffer = new byte[ 30 ];

			hKeyset = GCHandle.Alloc( Keyset, GCHandleType.Pinned );
			hbuffer = GCHandle.Alloc( buffer, GCHandleType.Pinned );
			ptrbuffer = Marshal.UnsafeAddrOfPinnedArrayElement( buffer, 0 );
			ptrKeyset = Marshal.UnsafeAddrOfPinnedArrayElement( Keyset, 0 );

			UnsafeNativeMethods.SLicenseClient_EncodeProductKey__F3K0K2DEET2DEE0XZ( LicenseNumber, (byte*)ptrKeyset, (byte*)ptrbuffer );

			hKeyset.Free();
			hbuffer.Free();

			// Decodes all 30 bytes, so the string always has 30 characters and any bytes left at
			// zero become '\0' characters.
			retour = System.Text.Encoding.ASCII.GetString( buffer );

			return ( retour );
		}

		/// <summary>
		/// Works like the overload above but also passes a 64-bit Data value to a separate native
		/// entry point.
		/// </summary>
		public static unsafe string EncodeProductKey( uint LicenseNumber, ulong Data, byte[] Keyset )
		{
			byte[] buffer = null;
			string retour;
			IntPtr ptrKeyset;
			IntPtr ptrbuffer;
			GCHandle hKeyset;
			GCHandle hbuffer;

			buffer = new byte[ 30 ];

			hKeyset = GCHandle.Alloc( Keyset, GCHandleType.Pinned );
			hbuffer = GCHandle.Alloc( buffer, GCHandleType.Pinned );
			ptrbuffer = Marshal.UnsafeAddrOfPinnedArrayElement( buffer, 0 );
			ptrKeyset = Marshal.UnsafeAddrOfPinnedArrayElement( Keyset, 0 );

			UnsafeNativeMethods.SLicenseClient_EncodeProductKey__F4K0K_K2DEET2DEE0XZ( LicenseNumber, Data, (byte*)ptrKeyset, (byte*)ptrbuffer );

			hKeyset.Free();
			hbuffer.Free();

			retour = System.Text.Encoding.ASCII.GetString( buffer );

			return ( retour );
		}

		/// <summary>
		/// NUL-terminated ASCII bytes of the URL, built by the constructor.
		/// </summary>
		private byte[] _url;
		private byte[] _publisherKey;
	}
}
