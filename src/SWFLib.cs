/*
 * Exposes the native entry points of SWFLib.dll to managed code. They take image buffers with
 * sizes, positions and rotation, arrays of text descriptions, file names and URLs, and return
 * success flags. Every member is a static extern with no managed state, so any required call order
 * and any shared state live inside the native library. Strings marshal as ANSI by default, and
 * bool results marshal as 4-byte Win32 BOOL values.
 */
using System;
using System.Runtime.InteropServices;

namespace MelraRex {

	public class   SWFLib{

		[DllImport("SWFLib.dll")]
		public static extern bool InitSWF (
			[In] MovieInfo i , int TargetSize, int picQuality); 

		/// <summary>
		/// A ref byte passes the address of that byte, so passing the first element of a pixel
		/// buffer hands the native side the whole buffer along with the width and height arguments.
		/// </summary>
		[DllImport("SWFLib.dll")]
		public static extern bool InsertImage (
			bool firstslide , 
			ref  byte b  ,
			int cxBmp  , int cyBmp,
			int x ,int y);

		[DllImport("SWFLib.dll")]
		public static extern bool CreateSWF	(string filename);

		[DllImport("SWFLib.dll")]
		public static extern bool CreateSWFEXE	(string filename);

		[DllImport("SWFLib.dll")]
		public static extern	bool EndCreateMovie();

		[DllImport("SWFLib.dll")]
		public static extern	bool PrepareMovie();

		[DllImport("SWFLib.dll")]
		public static extern	bool StopFrame();

		/// <summary>
		/// [In,Out] copies the TextInfo elements back after the call, so any changes the native
		/// side makes to the array are visible to the caller.
		/// </summary>
		[DllImport("SWFLib.dll")]
		public static extern	bool InsertShape( int master,bool dms , 
			int stemplate , bool firstslide ,
			[In,Out] TextInfo[] ptiArr,
			int trans , int tbCount , int zorder ,
			float AppearAfter , int hideAfter);

		[DllImport("SWFLib.dll")]
		public static extern	bool InsertText (
			int master ,bool dms ,
			int stemplate , bool firstslide ,
			[In] TextInf i, 
			int trans , int zOrder  );

		[DllImport("SWFLib.dll")]
		public static extern	bool InsertBlock(int master , bool dms ,
			int stemplate , bool firstslide ,
			[In,Out] TextInfo[] ptiArr,
			int trans , int tbCount , 
			int zorder ,
			ref	byte pBMPData, int width,
			int height , int x, int y ,
			float rot, string  jpgImg ,
			string url , int hideAfter);
			
		[DllImport("SWFLib.dll")]
		public static extern	bool InsertImageJPEG (
			int master , bool isbkgnd , bool dms , 
			int stemplate ,
			bool firstslide , string JPEGFile , 
			ref byte pAlphaData,
			int width , int height , 
			int x,int y ,float rot , 
			string url ,int trans , int zOrder , int hideAfter);

		[DllImport("SWFLib.dll")]
		public static extern	bool InsertImagePNG (int master , bool dms ,
			int stemplate , bool firstslide , 
			ref	byte pBMPData ,
			int  width , int height , 
			int x , int y , float rot , 
			string url, int trans ,int zOrder,
			float AppearAfter, int hideAfter);

		[DllImport("SWFLib.dll")]
		public static extern	bool InsertImageWMF (
			int master ,bool dms , int stemplate , 
			bool firstslide ,
															
			ref	byte pBMPData , int width ,
			int height , int x ,
			int y , float rot , string url,
			int trans ,int zOrder);
		
		[DllImport("SWFLib.dll")]
		public static extern bool InsertHyperLink (
			int master , int stemplate , 
			int width , int height , int x , int y , 
			string url ); 

		[DllImport("SWFLib.dll")]
		public static extern bool InsertBlank (bool dms ,
			int stemplate , int trans );
		
		[DllImport("SWFLib.dll")]
		public static extern void SetSlide (bool fmb );

		[DllImport("SWFLib.dll")]
		public static extern bool InsertSound (string filename , bool firstslide );
		
		/// <summary>
		/// The returned string is marshalled from a native ANSI pointer, and the runtime frees that
		/// pointer with CoTaskMemFree after copying it.
		/// </summary>
		[DllImport("SWFLib.dll")]
		public static extern string GenPID (string name , string email , 
			string org , string version);
		
		[DllImport("SWFLib.dll")]
		public static extern void DeleteRegistry ();

		[DllImport("SWFLib.dll")]
		public static extern void Convert ( string exename, string cmdline, string wd);


		[DllImport("SWFLib.dll")]
		public static extern bool ClickStopSound ();

	}
}
