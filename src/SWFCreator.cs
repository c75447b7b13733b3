/*
 * Turns slide data into Flash output. It keeps slide-number settings, writes HTML wrapper pages
 * from templates beside the executable, converts 32-bit ARGB bitmaps into byte buffers for SWFLib,
 * and deletes temporary files listed in an XML file. CreateHTML reads the form stored in frm,
 * which Create sets; if frm is null the access throws and CreateHTML returns false. The image
 * methods share static fields: when isGrouped is nonzero, GenImagePNG and GenImageJPEG keep their
 * converted buffer in byteBlock instead of inserting it. Cleenup is static and works from an XML
 * path alone.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

using System.Reflection;

namespace MelraRex
{
    public partial class SWFCreator
    {
        
        /// <summary>
        /// Both path and folder_path receive the same argument given to Create.
        /// </summary>
        private string path;
        private string folder_path;
        private string SWFfile="";
        /// <summary>
        /// Slide-number settings, written together by SetSlideNumberDetails; sldNoClr holds the
        /// color as an int.
        /// </summary>
        protected bool sldNoVisible = false;
        protected float sldNoX;
        protected float sldNoY;
        protected float sldNoSize;
        protected string sldNoFontName = "Arial";
        protected int sldNoClr;

        protected TextInfo sldNo;
        protected TextInfo sldFooter;
        protected bool FooterVisible;
        protected bool FooterVisibleInTitleSlide = false;

        private static bool blockStart;
        /// <summary>
        /// Static, so one buffer is shared by all instances and replaced on each PNG or JPEG
        /// conversion. In the grouped case it holds ARGB bytes from GenImagePNG or one alpha byte
        /// per pixel from GenImageJPEG.
        /// </summary>
        private static byte[] byteBlock;
        /// <summary>
        /// bHeight and bWidth are set by each PNG or JPEG conversion that gets that far. Only
        /// GenImagePNG's grouped branch also copies them into bW and bH.
        /// </summary>
        private static int bHeight;
        private static int bWidth;
        private static int bW;
        private static int bH;
        /// <summary>
        /// Path of the JPEG whose alpha buffer was kept in byteBlock by the grouped branch of
        /// GenImageJPEG.
        /// </summary>
        private static string jpgImg;
        /// <summary>
        /// Zero sends images straight to SWFLib; any other value keeps the buffer in the static
        /// fields. isHideAfter is passed unchanged to every SWFLib insert call.
        /// </summary>
        private static int isGrouped;
        private static int isHideAfter;
        public bool isFirstShapeOfSlide = true;
        
        private MasterFrm frm;
        public SWFCreator()
		{
        }
        public string GetSWFFileName()
        {
            return SWFfile;
        }
        /// <summary>
        /// Only stores the values; it returns true in every case.
        /// </summary>
        public bool SetSlideNumberDetails(bool visible,float x,float y, float size,string FontName, int Color)
        {
            sldNoVisible=visible;
            sldNoX=x;
            sldNoY=y;
            sldNoSize=size;
            sldNoFontName=FontName;
            sldNoClr=Color;

            return true;
            
        }
        
        /// <summary>
        /// Writes one HTML page per selected output kind into the exe or swf folder under
        /// MasterFrm.ProcessingArea. It copies a page to targetpath when SCORM is off, and adds the
        /// SCORM support files when it is on. Returns false if any step throws.
        /// </summary>
        private bool CreateHTML(string SWFfilename,string chapter,string targetpath)
        {//SCORM
            string root , tmpstr, outstr;
            FileStream f = null;
            StreamReader sr;
            StreamWriter sw = null;

            string sw_file = chapter;
            try{
                // Templates and support files are read from the folder of the running assembly.
                root = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if(frm.chkExe.Checked) {
                    f = new FileStream(root + "\\format_exe_SCORM.htm",FileMode.Open,FileAccess.Read);
                    sr = new StreamReader(f);
                    tmpstr = sr.ReadToEnd();
                    // sw_file starts as chapter and is replaced by the file-name part of
                    // SWFfilename only when that path contains a backslash.
                    if(SWFfilename.LastIndexOf("\\") != -1) {
                        sw_file = SWFfilename.Substring(SWFfilename.LastIndexOf("\\") + 1);
                    }
                    // Swaps the extension for .exe: "C:\\out\\Unit2.swf" becomes "Unit2.swf" and
                    // then "Unit2.exe". A name with no dot makes Substring throw, so the method
                    // returns false.
                    sw_file = sw_file.Substring(0, sw_file.LastIndexOf(".")) + ".exe";
                    tmpstr = tmpstr.Replace("<<SWFFileName>>",sw_file);
                    // The page is named after chapter's file name without its extension:
                    // "C:\\work\\Unit2.xml" gives "Unit2", written as exe\\Unit2.htm.
                    outstr = chapter.Substring(chapter.LastIndexOf("\\") + 1 );
                    outstr = outstr.Substring(0 , outstr.LastIndexOf(".")); 
                    sw = new StreamWriter(MasterFrm.ProcessingArea + "exe\\" + outstr + ".htm");
                    sw.Write(tmpstr);
                    sw.Close();
                    f.Close();
                    // Without SCORM the page is also copied to targetpath, overwriting any
                    // existing copy.
                    if(!frm.chkSCORMCompliant.Checked){
                        System.IO.File.Copy(MasterFrm.ProcessingArea + "exe\\" + outstr + ".htm",targetpath + "\\" +outstr + ".htm",true);
                    }
                }
                if(frm.chkSwf.Checked || frm.chkFlashnHTM.Checked) {
                    // Picks one of three templates: per-SWF SCORM, one SCORM page for all SWFs
                    // when IndividualSWF is off, or plain HTML without SCORM.
                    if(frm.chkSCORMCompliant.Checked) {
                        if(frm.IndividualSWF) {
                            f = new FileStream(root + "\\format_SCORM.htm",FileMode.Open,FileAccess.Read);

                        } else {
                            f = new FileStream(root + "\\format_SCORM_all.htm",FileMode.Open,FileAccess.Read);
                        }
                    } else {
                        f = new FileStream(root + "\\format_no_scorm.htm",FileMode.Open,FileAccess.Read);
                    }
                    sr = new StreamReader(f);
                    tmpstr = sr.ReadToEnd();
                    if(SWFfilename.LastIndexOf("\\") != -1) {
                        sw_file = SWFfilename.Substring(SWFfilename.LastIndexOf("\\") + 1);
                    }
                    // Unlike the exe page, the placeholder here keeps the SWF name as it is.
                    tmpstr = tmpstr.Replace("<<SWFFileName>>",sw_file);
                    outstr = chapter.Substring(chapter.LastIndexOf("\\") + 1 );
                    outstr = outstr.Substring(0 , outstr.LastIndexOf(".")); 
                    sw = new StreamWriter(MasterFrm.ProcessingArea + "swf\\" + outstr + ".htm");
                    sw.Write(tmpstr);
                    sw.Close();
                    f.Close();
                    if(!frm.chkSCORMCompliant.Checked){
                        System.IO.File.Copy(MasterFrm.ProcessingArea + "swf\\" + outstr + ".htm",targetpath + "\\" +outstr + ".htm",true);
                    }
                }
                // The support files are copied only when absent, so repeated calls leave an
                // existing copy untouched. SCO_controller_.swf is renamed controller_.swf in the
                // target.
                if(frm.chkSCORMCompliant.Checked){
                    if(frm.chkSwf.Checked){
            			if(!System.IO.File.Exists(MasterFrm.ProcessingArea + "swf\\lms_functions.js")) {
                            System.IO.File.Copy(root + "\\lms_functions.js",MasterFrm.ProcessingArea + "swf\\lms_functions.js");
		    		 	}    
        		    	if(!System.IO.File.Exists(MasterFrm.ProcessingArea + "swf\\controller_.swf")) {
	        			    System.IO.File.Copy(root + "\\SCO_controller_.swf",MasterFrm.ProcessingArea + "swf\\controller_.swf");
			    		}
                    } 
                    if(frm.chkExe.Checked){ 
					    if(!System.IO.File.Exists(MasterFrm.ProcessingArea + "exe\\lms_functions.js")) {
                            System.IO.File.Copy(root + "\\lms_functions.js",MasterFrm.ProcessingArea + "exe\\lms_functions.js");
        				}    
	    				if(!System.IO.File.Exists(MasterFrm.ProcessingArea + "exe\\controller_.swf")) {
		    				System.IO.File.Copy(root + "\\SCO_controller_.swf",MasterFrm.ProcessingArea + "exe\\controller_.swf");
			    		}
                    }
                }
            } catch(System.Exception ex){
                return false;
            } finally {
                // Closes whichever streams are still assigned when an exception cut the normal
                // path short.
                if (sw != null) sw.Close();
                if (f != null) f.Close();
            }
            return true;
        }
        /// <summary>
        /// Records the input path and the form, then parses the XML at args through FormatXml.
        /// Exceptions are swallowed, so the caller gets no sign of failure.
        /// </summary>
        public void Create(string args, MasterFrm mf)
		{
            XmlTextReader reader = null;
            
            path = args;
            folder_path=args;
            frm = mf;
            try{
                reader = new XmlTextReader(args);
                FormatXml(reader,args);
                
			}
            catch(System.Exception ex) {
            } finally 
			{
			    if (reader!=null) reader.Close();
			}
                
        }
        /// <summary>
        /// Removes a file along with its .png and .jpg twins. For "a\\img.png" it deletes
        /// "a\\img.png" and "a\\img.jpg"; the second Replace gives back the original path, which is
        /// already gone.
        /// </summary>
        private static void DeleteFile(string path)
        {
            if(System.IO.File.Exists(path))
            {
                System.IO.File.Delete(path);
            }
            string temppath;

            // Replace changes every ".png" in the path, including any in folder names.
            temppath = path.Replace(".png",".jpg");
            if(temppath != null)
            {
                if(System.IO.File.Exists(temppath))
                {
                    System.IO.File.Delete(temppath);
                }
            }
            temppath = path.Replace(".jpg",".png");
            if(temppath != null)
            {
                if(System.IO.File.Exists(temppath))
                {
                    System.IO.File.Delete(temppath);
                }
            } 
    

            
        }
        /// <summary>
        /// Walks the XML and deletes the files named in the text of the listed elements. It then
        /// deletes the XML file itself and an Embtemp folder beside it. Any exception stops the
        /// walk silently, leaving the remaining files in place.
        /// </summary>
        public static void Cleenup(string path)
        {
            XmlTextReader ir = new XmlTextReader(path);
            try{
                while (ir.Read()){
				    if(ir.NodeType == XmlNodeType.Element){
                        // IsInterned returns the pooled instance when an equal string exists, and
                        // the case labels are literals, so matching names reach their cases. Other
                        // names give null and fall to default.
                        switch(String.IsInterned(ir.Name))
                        {
                            
                            case "Bkg_shpPath":
                                // Moves to the node after the start tag, expected to be the text
                                // holding the file path.
                                ir.Read();
                                DeleteFile(ir.Value);
                                break;

                            case "Bkg_Name":
                                ir.Read();
                                DeleteFile(ir.Value);
                                break;

                            case "MasterImg":
                                ir.Read();
                                DeleteFile(ir.Value);
                                break;

                            case "Image":
                                ir.Read();
                                DeleteFile(ir.Value);
                                break;

                            case "MediaFilePath":
                                ir.Read();
                                // Media files are deleted by exact path only, without the png/jpg
                                // twins.
                                File.Delete(ir.Value);
                                break;
                            
                            case "CustBackground":
                                ir.Read();
                                DeleteFile(ir.Value);
                                break;

                            default:
                                // Continues the outer while loop with the next node.
                                continue;


                        }
                        
					}
				}
            
                // The reader is closed before the XML file is deleted, since it still has the file
                // open.
                ir.Close();
                System.IO.File.Delete(path);
                // Embtemp is looked for in the XML file's folder. With no backslash, loc is -1 and
                // Substring throws after the XML file is already deleted.
                int loc = path.LastIndexOf("\\");
                string embpath = path.Substring(0,loc);
                if(System.IO.Directory.Exists(embpath + "\\Embtemp"))
                {
                    System.IO.Directory.Delete(embpath + "\\Embtemp",true);
                }
            }
            catch(Exception ex)
            {
            }
            finally
            {
			    if (ir!=null) ir.Close();
			}
            
        }
        /// <summary>
        /// Loads a 32bpp ARGB image, reorders each pixel's bytes, and either inserts it through
        /// SWFLib.InsertImagePNG or keeps it in the static fields when isGrouped is nonzero. It
        /// returns false only for other pixel formats; insertion failures and exceptions show a
        /// message and still return true.
        /// </summary>
        public static unsafe bool GenImagePNG(int master,bool dms,
                            int stemplate,
                            bool firstslide,
                            string filename,
                            int x,
                            int y,
                            float rot,
                            string url,
                            int trans,
                            int zOrder,
                            float AppearAfter)
        {
            Bitmap bmp;
            int width;
            int height;
            byte[]data;

            int bufferStep=4;

            try {

                bmp =new Bitmap(filename);
                width=bmp.Width;
                height=bmp.Height;
                
                //only 32bpp Formats supported
                if( bmp.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb)
                {
                    bmp.Dispose();
                    return false; 
                }
                
                GraphicsUnit unit=GraphicsUnit.Pixel;

                RectangleF boundsF=bmp.GetBounds(ref unit);
                
                int left=Convert.ToInt32(boundsF.Left);
                int top=Convert.ToInt32(boundsF.Top);
                int right=Convert.ToInt32(boundsF.Right);
                int bottom=Convert.ToInt32(boundsF.Bottom);

                // Rectangle takes x, y, width and height, so right and bottom serve as the size;
                // with left and top at 0 this covers the whole image.
                Rectangle bounds=new Rectangle(left,top,right,bottom);

                
                
                BitmapData bits=bmp.LockBits(bounds,ImageLockMode.ReadOnly,bmp.PixelFormat);

                // At 4 bytes per pixel the stride is at least 4 × width: a 10 × 5 image gives a
                // 40-byte stride and a 200-byte buffer.
                data = new byte[bits.Stride*bits.Height];
                byteBlock = new byte[bits.Stride*bits.Height];

                void *scan0=bits.Scan0.ToPointer();

                byte *srcpix = (byte *)scan0;
                
                // Reverses each 4-byte group. The in-memory order B,G,R,A at offsets 0–3 becomes
                // A,R,G,B in data[0..3].
                for(int i=1;i<=bits.Stride*bits.Height;i +=bufferStep)
                {
                    data[i-1]    = srcpix[i+3-1];
                    data[i+1-1]  = srcpix[i+2-1];
                    data[i+2-1]  = srcpix[i+1-1];
                    data[i+3-1]  = srcpix[i-1];
                }
                
                bmp.UnlockBits(bits);
                bmp.Dispose();

                
                bHeight = bounds.Height;
                bWidth  = bounds.Width;

                if (isGrouped == 0){

                    // data[0] is passed by ref so SWFLib receives the start of the whole buffer.
                    if(!SWFLib.InsertImagePNG(master,dms,stemplate,firstslide,ref data[0],bounds.Width,bounds.Height,x,y,rot,url,trans,zOrder, AppearAfter,isHideAfter))
                    {
                        MessageBox.Show("Error Inserting Image inside flash file");
                    }

                }else{


                    byteBlock = data;

                    bW = bWidth;
                    bH = bHeight;
                                  
                }

                data=null;
                   
                return true;
            }
            catch(Exception ex)
            {
                MessageBox.Show("Error Inserting Image into flash file. Cause: " + ex.Message);
                // Exceptions also return true after the message, unlike GenImageWMF.
                return true;
            }

        }

        /// <summary>
        /// Performs the same ARGB conversion as GenImagePNG but always inserts immediately. It
        /// leaves byteBlock and the size fields untouched, and returns false on an exception.
        /// </summary>
        public static unsafe bool GenImageWMF(int master,bool dms,
                            int stemplate,
                            bool firstslide,
                            string filename,
                            int x,
                            int y,
                            float rot,
                            string url,
                            int trans,
                            int zOrder,
                            float AppearAfter)
        {
            Bitmap bmp;
            byte[]data;

            int bufferStep=4;

            try {

                bmp =new Bitmap(filename);
                
                //only 32bpp Formats supported
                if( bmp.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb)
                {
                    bmp.Dispose();
                    return false; 
                }
                
                GraphicsUnit unit=GraphicsUnit.Pixel;

                RectangleF boundsF=bmp.GetBounds(ref unit);
                
                int left=Convert.ToInt32(boundsF.Left);
                int top=Convert.ToInt32(boundsF.Top);
                int right=Convert.ToInt32(boundsF.Right);
                int bottom=Convert.ToInt32(boundsF.Bottom);

                Rectangle bounds=new Rectangle(left,top,right,bottom);

                
                
                BitmapData bits=bmp.LockBits(bounds,ImageLockMode.ReadOnly,bmp.PixelFormat);

                data = new byte[bits.Stride*bits.Height];

                void *scan0=bits.Scan0.ToPointer();

                byte *srcpix = (byte *)scan0;
                
                for(int i=1;i<=bits.Stride*bits.Height;i +=bufferStep)
                {
                    data[i-1]    = srcpix[i+3-1];
                    data[i+1-1]  = srcpix[i+2-1];
                    data[i+2-1]  = srcpix[i+1-1];
                    data[i+3-1]  = srcpix[i-1];
                }
                
                bmp.UnlockBits(bits);
                bmp.Dispose();
                
                // WMF images go through the same PNG insertion call once converted.
                if(!SWFLib.InsertImagePNG(master,dms,stemplate,firstslide,ref data[0],bounds.Width,bounds.Height,x,y,rot,url,trans,zOrder, AppearAfter,isHideAfter))
                {
                    MessageBox.Show("Error Inserting Image inside flash file");
                }

                data=null;
                   
                return true;
            }
            catch(Exception ex)
            {
                MessageBox.Show("Error Inserting Image into flash file. Cause: " + ex.Message);
                return false;
            }

        }

        /// <summary>
        /// Inserts a JPEG with a transparency mask. The alpha channel is read from the .png file
        /// beside the JPEG and passed with the JPEG path to SWFLib.InsertImageJPEG. When isGrouped
        /// is nonzero, the mask and path are kept in byteBlock and jpgImg instead. Returns false on
        /// a wrong format or any failure.
        /// </summary>
        public static unsafe bool GenImageJPEG(int master,bool isbkgnd,bool dms, int stemplate, bool firstslide, string filename, int sx, int sy,float rot,string url,int trans,int zOrder, float AppearAfter)
        {

            byte[] data;
            string tempFileName;
            int bufferStep=4;
            
            try
            {
                // The mask source is the same path with ".jpg" changed to ".png", so that file
                // must exist beside the JPEG.
                tempFileName=filename.Replace(".jpg",".png");

                Bitmap bmp = new Bitmap(tempFileName);
            
                //only 32bpp Formats supported
                if( bmp.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb)
                {
                    bmp.Dispose();
                    return false; 
                }
                
                GraphicsUnit unit=GraphicsUnit.Pixel;

                RectangleF boundsF=bmp.GetBounds(ref unit);
                
                int left=Convert.ToInt32(boundsF.Left);
                int top=Convert.ToInt32(boundsF.Top);
                int right=Convert.ToInt32(boundsF.Right);
                int bottom=Convert.ToInt32(boundsF.Bottom);

                Rectangle bounds=new Rectangle(left,top,right,bottom);

                BitmapData bits=bmp.LockBits(bounds,ImageLockMode.ReadOnly,bmp.PixelFormat);

                // One byte per pixel, since only alpha is kept.
                data = new byte[bits.Width*bits.Height];
                byteBlock = new byte[bits.Width*bits.Height];

                void *scan0=bits.Scan0.ToPointer();

                byte *srcpix = (byte *)scan0;

                int iter=1;
                int cnt=0;
                
                // Takes byte 3 of every 4-byte pixel, which is alpha in B,G,R,A order. A 10 × 5
                // image with a 40-byte stride yields 50 bytes.
                while (iter<=bits.Stride*bits.Height) {
                    
                    data[cnt]   = srcpix[iter+3-1];
                    iter=iter+bufferStep;
                    cnt=cnt+1;
                    
                }

                bmp.UnlockBits(bits);
                bmp.Dispose();

                bHeight = bounds.Height;
                bWidth  = bounds.Width;

                if(isGrouped == 0){
                    
                        // SWFLib receives the original JPEG path plus the alpha bytes from the
                        // PNG.
                        if(!SWFLib.InsertImageJPEG(master,isbkgnd,dms,stemplate,firstslide,filename,ref data[0],bounds.Width,bounds.Height,sx,sy,rot,url,trans,zOrder,isHideAfter))
                        {
                            // A failed insert throws, so the catch below turns it into a false
                            // result.
                            throw new Exception("error inserting jpeg");
                        }
                        

                }else{

                        
                        // The grouped branch updates bHeight and bWidth above but not bW and bH.
                        byteBlock = data;
                        jpgImg = filename;

                }

                filename=null;
                data=null;
                
                return true;
            }
            catch(Exception ex)
            {
                return false;
            }
            

        }

        
    }
}
