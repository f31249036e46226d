// Stand-in for the vendor COM library XSCAToolLib (CA file encryption/signing tool): the interop declarations are
// kept as they were; CAToolClass is a managed class for a CA tool whose licence is never granted, so every member
// returns false (DecryptFile2 returns 0, out parameters are null).
using System;
using System.Runtime.InteropServices;
namespace XSCAToolLib
{
	[ComImport, Guid("07D1F06A-08BD-42A5-A9A1-AD1B185A3BD6"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface _DCATool
	{
		[DispId(1610645504)]
		bool AddLicense([MarshalAs(UnmanagedType.BStr)] string LicenseString);
		[DispId(1610645505)]
		bool AddLicense2([MarshalAs(UnmanagedType.BStr)] string ProductString, [MarshalAs(UnmanagedType.BStr)] string ProductKey);
		[DispId(1610645506)]
		bool EncryptFile([MarshalAs(UnmanagedType.BStr)] string InFile, [MarshalAs(UnmanagedType.BStr)] string OutFile, [MarshalAs(UnmanagedType.BStr)] string PrivateKey, [MarshalAs(UnmanagedType.Struct)] object ProtectStr);
		[DispId(1610645507)]
		bool DecryptFile([MarshalAs(UnmanagedType.BStr)] string InFile, [MarshalAs(UnmanagedType.BStr)] string OutFile, [MarshalAs(UnmanagedType.BStr)] string PrivateKey);
		[DispId(1610645508)]
		int DecryptFile2([MarshalAs(UnmanagedType.BStr)] string InFile, [MarshalAs(UnmanagedType.BStr)] string OutFile, [MarshalAs(UnmanagedType.BStr)] string PrivateKey);
		[DispId(1610645509)]
		bool GetProtectStr([MarshalAs(UnmanagedType.BStr)] string InFile, [MarshalAs(UnmanagedType.Struct)] out object out_ProtectStr);
		[DispId(1610645510)]
		bool Sign([MarshalAs(UnmanagedType.Struct)] ref object SignContain, [MarshalAs(UnmanagedType.BStr)] string KeyFile, [MarshalAs(UnmanagedType.BStr)] string Password, [MarshalAs(UnmanagedType.BStr)] string StrokeFile, [MarshalAs(UnmanagedType.BStr)] out string SignResult);
		[DispId(1610645511)]
		bool CompareContain([MarshalAs(UnmanagedType.BStr)] string SignContain, [MarshalAs(UnmanagedType.BStr)] string SignResult, [MarshalAs(UnmanagedType.BStr)] string PublicKeyFile);
		[DispId(1610645512)]
		bool EncryptSignFile2([MarshalAs(UnmanagedType.BStr)] string InFile, [MarshalAs(UnmanagedType.BStr)] string OutFile, [MarshalAs(UnmanagedType.BStr)] string PrivateKey, [MarshalAs(UnmanagedType.BStr)] string KeyFile, [MarshalAs(UnmanagedType.BStr)] string Password, [MarshalAs(UnmanagedType.BStr)] string StrokeFile);
		[DispId(1610645513)]
		bool DecryptVerifySignFile([MarshalAs(UnmanagedType.BStr)] string InFile, [MarshalAs(UnmanagedType.BStr)] string OutFile, [MarshalAs(UnmanagedType.BStr)] string PublicKeyFile, [MarshalAs(UnmanagedType.Struct)] object ProtectStr);
		[DispId(1610645514)]
		bool VerifySignFile([MarshalAs(UnmanagedType.BStr)] string SignFile, [MarshalAs(UnmanagedType.BStr)] string PublicKeyFile);
		[DispId(1610645515)]
		bool ClearSignFile([MarshalAs(UnmanagedType.BStr)] string InFile, [MarshalAs(UnmanagedType.BStr)] string OutFile);
		[DispId(1610645516)]
		bool AccreditOkEnterpriseName([MarshalAs(UnmanagedType.BStr)] string Path);
	}

	[ComImport, Guid("07D1F06A-08BD-42A5-A9A1-AD1B185A3BD6"), CoClass(typeof(CAToolClass))]
	public interface CATool : _DCATool
	{
	}

	// Managed stand-in for the COM class: no licence is ever granted, so every member fails.
	[Guid("42C168BC-7070-4734-8877-DA5C3447E7E2")]
	public class CAToolClass : CATool
	{
		/// <summary>
		/// In this stub AddLicense returns false for any string, while the real COM tool answers
		/// according to the licence given; with this stub, frmTest always logs a decryption failure
		/// and never calls DesDecryptFile.
		/// </summary>
		public bool AddLicense(string LicenseString) { return false; }
		public bool AddLicense2(string ProductString, string ProductKey) { return false; }
		public bool EncryptFile(string InFile, string OutFile, string PrivateKey, object ProtectStr) { return false; }
		public bool DecryptFile(string InFile, string OutFile, string PrivateKey) { return false; }
		public int DecryptFile2(string InFile, string OutFile, string PrivateKey) { return 0; }
		public bool GetProtectStr(string InFile, out object out_ProtectStr) { out_ProtectStr = null; return false; }
		public bool Sign(ref object SignContain, string KeyFile, string Password, string StrokeFile, out string SignResult) { SignResult = null; return false; }
		public bool CompareContain(string SignContain, string SignResult, string PublicKeyFile) { return false; }
		public bool EncryptSignFile2(string InFile, string OutFile, string PrivateKey, string KeyFile, string Password, string StrokeFile) { return false; }
		public bool DecryptVerifySignFile(string InFile, string OutFile, string PublicKeyFile, object ProtectStr) { return false; }
		public bool VerifySignFile(string SignFile, string PublicKeyFile) { return false; }
		public bool ClearSignFile(string InFile, string OutFile) { return false; }
		public bool AccreditOkEnterpriseName(string Path) { return false; }
	}
}
