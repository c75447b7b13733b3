/*
 * Declares Windows platform-invoke entry points for opening a file through the shell and for
 * playing a sound, plus the flag values PlaySound accepts; it keeps no state.
 */
using System;
using System.Runtime.InteropServices;
// for platform invoke
namespace MelraRex
{
	public class PlatformInterop{
		/// <summary>
		/// These have the same numeric values as SoundFlags.SND_FILENAME and SoundFlags.SND_ASYNC,
		/// kept as plain ints so callers can combine them with bitwise OR.
		/// </summary>
		public const int SND_FILENAME = 0x00020000;
		// play sound as filename
		public const int SND_ASYNC = 0x0001;
		// play asynchronously
		[DllImport ("shell32.dll")]
		public static extern IntPtr ShellExecute( IntPtr hwnd,
			[MarshalAs(UnmanagedType.LPStr)] string lpOperation,
			[MarshalAs(UnmanagedType.LPStr)] string lpFile,
			[MarshalAs(UnmanagedType.LPStr)] string lpParameters,
			[MarshalAs(UnmanagedType.LPStr)] string lpDirectory,
			int nShowCmd
			);

		/// <summary>
		/// SetLastError lets a caller read the failure code with Marshal.GetLastWin32Error after a
		/// false return.
		/// </summary>
		[DllImport ("winmm.dll", EntryPoint="PlaySound", SetLastError=true)]
		public static extern bool PlaySound( string pszSound, IntPtr hMod,
			SoundFlags sf );

		// flags for playsound function
		[Flags]
			public enum SoundFlags : int 
		{SND_SYNC = 0x0000,
			SND_ASYNC = 0x0001,
			SND_NODEFAULT = 0x0002,
			SND_MEMORY = 0x0004,
			SND_LOOP = 0x0008,
			SND_NOSTOP = 0x0010,
			SND_NOWAIT = 8192,
			SND_ALIAS = 65536,
			SND_ALIAS_ID = 1114112,
			SND_FILENAME = 131072,
			SND_RESOURCE = 262148,
		}


	} 

}
