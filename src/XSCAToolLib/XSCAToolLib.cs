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

	[ComImport, Guid("42C168BC-7070-4734-8877-DA5C3447E7E2"), ClassInterface(ClassInterfaceType.None)]
	public class CAToolClass
	{
	}
}
