using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using PowerPoint  = Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;
using System.Xml;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using System.Text;
using System.Resources;
using ICSharpCode.SharpZipLib.Zip;

namespace MelraRex
{
    public partial class MasterFrm : System.Windows.Forms.Form
    {
        private void convert(string currentAssemblyPath, ArrayList slideRange)
        {
            PowerPoint.Slides slides = ActiveDocObj.Slides;
            string Url = null;
            int myCounterVal = 0;
            int oddevenTitleMaster = 0;
            int titleMasterCount = 0;
            int bothMastersCount = 0;
            string masterUsed = "";
            System.Xml.XmlTextWriter xmlSW_shape = null;

            Refresh();

            Progress prg = null;
            try
            {

                // Create Xml to store Slide data (e.g. duplicate objects and position x,y including width and height)
                SWFCreator.Cleenup(currentAssemblyPath + "\\Slides.xml");
                xmlSW_shape = new System.Xml.XmlTextWriter(currentAssemblyPath + "\\Slides.xml", System.Text.Encoding.Unicode);
                xmlSW_shape.Formatting = System.Xml.Formatting.Indented;
                xmlSW_shape.WriteStartDocument();

                // Starting Slides Element
                int slideCount = slides.Count;
                xmlSW_shape.WriteStartElement("Slides");

                // Make the progrss bar shown ONLY once ...
                bool bdisplayProgressOnce = true;
                if (!chkIndividualSWF.Checked)
                {
                    if (bdisplayProgressOnce == true)
                    {
                        prg = new Progress();
                        prg.CylinderTrackBar1.Maximum = slides.Count;
                        prg.Show();
                        bdisplayProgressOnce = false;
                    }
                }
                #region ReplaceTabReplacingTags
                foreach (PowerPoint.Slide slide in ActiveDocObj.Slides)
                {
                    PowerPointAppObj.ActiveWindow.View.GotoSlide(slide.SlideIndex);
                    foreach(PowerPoint.Shape this_shape in slide.Shapes)
                    {
                        CorrectRotatedText(this_shape, 0);
                    }
                }                ActiveDocObj.Save();
                #endregion ReplaceTabReplacingTags


                #region RenderingMasterObjectsToXML
                //  To calculate number of used masters (Instead of number of slides) 
                foreach (PowerPoint.Slide slide in ActiveDocObj.Slides)
                {

                    if (slide.Master.Name == "SlideMaster" && oddevenTitleMaster == 0)
                    {
                        PowerPointAppObj.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewNormal;
                        titleMasterCount = titleMasterCount - 1; //titleMasterCount -1 if slide master used
                        break;
                    }


                    if (slide.Master.Name == "TitleMaster" && titleMasterCount == 0)
                    {
                        PowerPointAppObj.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewMasterThumbnails;
                        break;
                    }
                    // this is for slides with SlideMaster & TitleMaster change the value oddevenTitleMaster
                    if (slide.Master.Name == "TitleMaster" && titleMasterCount == 1)
                    {
                        PowerPointAppObj.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewNormal;
                        oddevenTitleMaster = 1;
                        break;
                    }


                } //count if there is Title master or Slide Master


                PowerPointAppObj.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewNormal; // Set the view to normal so no exception will occur when adding  SlideMaster or TitleMaster


                int X = 0;
                foreach (PowerPoint.Slide slide in ActiveDocObj.Slides)
                {
                    if (slide.Master.Name == "SlideMaster")
                    {
                        PowerPointAppObj.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewNormal;
                        X = 1;
                    }
                    else
                    {
                        PowerPointAppObj.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewMasterThumbnails;
                    }

                    if (slide.Master.Name == "TitleMaster")
                    {
                        PowerPointAppObj.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewMasterThumbnails;
                        X = 2;
                    }

                    switch (slide.Master.Name)
                    {

                        case "SlideMaster":
                            foreach (PowerPoint.Shape this_shape in slide.Master.Shapes)
                                if (oddevenTitleMaster != 1)
                                {
                                    CorrectRotatedText(this_shape, 1);
                                }
                            else
                            {
                                CorrectRotatedText(this_shape, 2);
                            }
                            break;

                        case "TitleMaster":
                            foreach (PowerPoint.Shape this_shape in slide.Master.Shapes)
                            {
                                CorrectRotatedText(this_shape, 2);
                            }
                            break;

                        default:
                            foreach (PowerPoint.Shape this_shape in slide.Master.Shapes)
                            {
                                CorrectRotatedText(this_shape, X);
                            }
                            break;
                        
                    }
                    break;
                }
                ActiveDocObj.Save();
                #endregion RenderingMasterObjectsToXML

                slides = ActiveDocObj.Slides;
                PowerPointAppObj.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewNormal;
                // Covert the slides to Xml	
                foreach (int i in slideRange)
                {
                    foreach (PowerPoint.Slide slide in slides)
                    {

                        if (slide.SlideNumber != i) continue;
                        {
                            if (prg != null)
                            {
                                prg.showWithVal(i);
                                prg.Invalidate();
                                prg.Update();
                            }
                            PowerPointAppObj.ActiveWindow.View.GotoSlide(slide.SlideIndex);
                            myCounterVal = myCounterVal + 1;
                            bdisplayProgressOnce = true;

                            switch (slide.Master.Name)
                            {

                                case "SlideMaster":
                                    if (oddevenTitleMaster != 1) masterUsed = "SLD_";
                                    else masterUsed = "SLD_TTL_";
                                    break;
                                case "TitleMaster":
                                    masterUsed = "TTL_";
                                    break;
                                default:
                                    masterUsed = slide.Master.Name + "_";
                                    break;
                            }

                            xmlSW_shape.WriteStartElement("Slide");
                            xmlSW_shape.WriteElementString(slide.Master.Name + "_Started", "1");

                            if (slide.DisplayMasterShapes == Microsoft.Office.Core.MsoTriState.msoFalse)
                            {
                                xmlSW_shape.WriteElementString("DisplayMasterShapes", "0");
                            }
                            else
                            {
                                xmlSW_shape.WriteElementString("DisplayMasterShapes", "1");
                            }


                            #region Background
                            if (slide.FollowMasterBackground == Microsoft.Office.Core.MsoTriState.msoFalse)
                            {
                                xmlSW_shape.WriteElementString("FollowMasterBackground", "0");
                                slide.Background.Export(currentAssemblyPath + "\\Cust" + slide.Background.Name + slide.SlideNumber + ".wmf", PowerPoint.PpShapeFormat.ppShapeFormatWMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                slide.Background.Export(currentAssemblyPath + "\\Cust" + slide.Background.Name + +slide.SlideNumber + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                slide.Background.Export(currentAssemblyPath + "\\Cust" + slide.Background.Name + +slide.SlideNumber + ".emf", PowerPoint.PpShapeFormat.ppShapeFormatEMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                System.Drawing.Image image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\Cust" + slide.Background.Name + slide.SlideNumber + ".bmp", true);
                                int width = image.Width;
                                int height = image.Height;
                                image.Dispose();
                                System.IO.File.Delete(currentAssemblyPath + "\\Cust" + slide.Background.Name + +slide.SlideNumber + ".bmp");
                                image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\Cust" + slide.Background.Name + +slide.SlideNumber + ".wmf", true);
                                Bitmap bitmap = new Bitmap(image, width, height);
                                bitmap.Save(currentAssemblyPath + "\\Cust" + slide.Background.Name + +slide.SlideNumber + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                bitmap.Dispose();
                                image.Dispose();
                                System.IO.File.Delete(currentAssemblyPath + "\\Cust" + slide.Background.Name + +slide.SlideNumber + ".wmf");
                                slide.Background.Export(currentAssemblyPath + "\\Cust" + slide.Background.Name + +slide.SlideNumber + ".jpg", PowerPoint.PpShapeFormat.ppShapeFormatJPG, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                String customjpgfilename = currentAssemblyPath + "\\Cust" + slide.Background.Name + +slide.SlideNumber + ".jpg";

                                String jpgname = currentAssemblyPath + "\\Cust" + slide.Background.Name + +slide.SlideNumber;
#if UNREGISTERED
                                jpgname = currentAssemblyPath + "\\CustEmb" + slide.Background.Name + slide.SlideNumber;
                                createWatermark(customjpgfilename, jpgname);
#endif
                                xmlSW_shape.WriteElementString("CustBackground", jpgname + ".jpg");
                            }
                            else
                            {
                                xmlSW_shape.WriteElementString("FollowMasterBackground", "1");
                            }
                            #endregion Background

                            PowerPoint.Shapes allShapes = slide.Shapes;
                            zOrderExtra = 0;

                            if (slide.FollowMasterBackground == Microsoft.Office.Core.MsoTriState.msoTrue || slide.DisplayMasterShapes == Microsoft.Office.Core.MsoTriState.msoTrue)
                            {
                                // assume no more than 1 TitleMaster and 1 SlideMaster
                                if (slide.Master.Name == "TitleMaster")
                                {
                                    titleMasterCount++;
                                    bothMastersCount++;
                                    masterUsed = "TitleMaster";
                                }
                                else if (slide.Master.Name == "SlideMaster")
                                {
                                    titleMasterCount--;
                                    bothMastersCount++;
                                    masterUsed = "SlideMaster";
                                }

                                if (titleMasterCount < 2 && oddevenTitleMaster < 2)
                                {
                                    #region createMasterSlideOPT1
                                    if (bothMastersCount < 2)
                                    {
                                        // Prepare SWFCreator for the this slide to create Slide Master
                                        InitSWFCreation(System.Convert.ToInt32(slide.Master.Width), System.Convert.ToInt32(slide.Master.Height));
                                    }

                                    //** SlideMaster pic
                                    if (masterUsed == "SlideMaster")
                                    {
                                        slide.Master.Background.Export(currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber + ".emf", PowerPoint.PpShapeFormat.ppShapeFormatEMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                        slide.Master.Background.Export(currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber + ".wmf", PowerPoint.PpShapeFormat.ppShapeFormatWMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);        
                                        slide.Master.Background.Export(currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);    
                                        System.Drawing.Image image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber + ".bmp", true);
                                        int width = image.Width;
                                        int height = image.Height;
                                        image.Dispose();
                                        System.IO.File.Delete(currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber + ".bmp");
                                        image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber + ".wmf", true);
                                        Bitmap bitmap = new Bitmap(image, width, height);
                                        bitmap.Save(currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                        bitmap.Dispose();
                                        image.Dispose();
                                        System.IO.File.Delete(currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber + ".wmf");

                                        //** Using jpg because .wmf & (PowerPoint.PpShapeFormat.ppShapeFormatWMF) give it with squeezed on x-axis
                                        slide.Master.Background.Export(currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber + ".jpg", PowerPoint.PpShapeFormat.ppShapeFormatJPG, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                        String OPTNjpgfilename = (currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber + ".jpg");
                                        float rotation = slide.Master.Background.Rotation;
                                        String optionaljpgfilename = (currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber);
#if UNREGISTERED
                                        optionaljpgfilename = (currentAssemblyPath + "\\CustEmb" + slide.Background.Name + slide.SlideNumber);
                                        createWatermark(OPTNjpgfilename, optionaljpgfilename);
                                        SWFCreator.GenImageJPEG(1, true, true, -1, false, optionaljpgfilename + ".jpg", 0, 0, rotation, null, 0, 0, 0);
#else
                                        SWFCreator.GenImageJPEG(1, true, true, -1, false, optionaljpgfilename + ".jpg", 0, 0, rotation, null, 0, 0, 0);
#endif
                                        //  end of SlideMaster pic
                                        System.IO.File.Delete(currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber + ".png");

                                        ActiveDocObj.Application.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewNormal;

                                        // Ungrouping, AdjustMasterShape and AdjustMasterTextBox are neccessary to get correct position of the sprites of the Masters
                                        foreach (PowerPoint.Shape shape in slide.Master.Shapes)
                                            UnGroup(shape);

                                        // Perform Adjust Shape of the this master as it were the other shapes
                                        AdjustMasterShape(slide.Master);
                                        AdjustMasterTextBox(slide.Master);

                                        foreach (PowerPoint.Shape this_shape in slide.Master.Shapes)
                                        {
                                            CorrectRotatedText(this_shape,1);
                                        }

                                        foreach (PowerPoint.Shape shape in slide.Master.Shapes)
                                        {
                                            string MstrShapeBehavior = null;

                                            double calloutLeft = 0.0000;
                                            double calloutTop = 0.0000;
                                            int shapeHeight = System.Convert.ToInt32(shape.Height);
                                            int shapeWidth = System.Convert.ToInt32(shape.Width);

                                            CalcCalloutPos(shape, ref calloutLeft, ref calloutTop, shapeHeight, shapeWidth);

                                            if (this.zOrderExtra < shape.ZOrderPosition)
                                                this.zOrderExtra = shape.ZOrderPosition;

                                            if (shape.Type == MsoShapeType.msoPicture || shape.Type == MsoShapeType.msoEmbeddedOLEObject)
                                            {
                                                shape.Export(currentAssemblyPath + "\\" + shape.Name + slide.SlideNumber + ".wmf", PowerPoint.PpShapeFormat.ppShapeFormatWMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                shape.Export(currentAssemblyPath + "\\" + shape.Name + slide.SlideNumber + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\" + shape.Name + slide.SlideNumber + ".bmp", true);
                                                width = image.Width;
                                                height = image.Height;
                                                image.Dispose();
                                                System.IO.File.Delete(currentAssemblyPath + "\\" + shape.Name + slide.SlideNumber + ".bmp");
                                                image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\" + shape.Name + slide.SlideNumber + ".wmf", true);
                                                bitmap = new Bitmap(image, width, height);
                                                bitmap.Save(currentAssemblyPath + "\\" + shape.Name + slide.SlideNumber + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                bitmap.Dispose();
                                                image.Dispose();
                                                System.IO.File.Delete(currentAssemblyPath + "\\" + shape.Name + slide.SlideNumber + ".wmf");


                                                //** Using jpg because .wmf & (PowerPoint.PpShapeFormat.ppShapeFormatWMF) give it with squeezed on x-axis
                                                String jpgfilename = (currentAssemblyPath + "\\" + shape.Name + slide.SlideNumber + ".jpg");
                                                shape.Export(jpgfilename, PowerPoint.PpShapeFormat.ppShapeFormatJPG, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                rotation = 0;
                                                optionaljpgfilename = (currentAssemblyPath + "\\" + shape.Name + slide.SlideNumber);
#if UNREGISTERED
                                                optionaljpgfilename = (currentAssemblyPath + "\\CustEmb" + shape.Name + slide.SlideNumber);
                                                createWatermark(jpgfilename, optionaljpgfilename);
                                                SWFCreator.GenImageJPEG(1, false, false, -1, false, optionaljpgfilename + ".jpg", System.Convert.ToInt32(shape.Left), System.Convert.ToInt32(shape.Top), rotation, MstrShapeBehavior, 0, 0, 0);
#else
                                                SWFCreator.GenImageJPEG(1, false, false, -1, false, optionaljpgfilename + ".jpg", System.Convert.ToInt32(shape.Left), System.Convert.ToInt32(shape.Top), rotation, MstrShapeBehavior, 0, 0, 0);
#endif
                                                System.IO.File.Delete(currentAssemblyPath + "\\" + shape.Name + slide.SlideNumber + ".png");
                                            }
                                            else
                                                if (shape.HasTextFrame == MsoTriState.msoTrue)
                                                {
                                                    if (shape.Type != MsoShapeType.msoDiagram)
                                                    {
                                                        if (shape.Type == MsoShapeType.msoMedia)
                                                        {
                                                            if (shape.TextFrame.HasText == MsoTriState.msoTrue)
                                                            {
                                                                ParsMasterTextData(shape, 1);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            rotation = shape.Rotation;
                                                            try
                                                            {
                                                                shape.Rotation = 0;
                                                            }
                                                            catch { }
                                                            if (pQuality == picQuality.Default)
                                                            {
                                                                shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf", PowerPoint.PpShapeFormat.ppShapeFormatWMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                                shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                                image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", true);
                                                                width = image.Width;
                                                                height = image.Height;
                                                                image.Dispose();
                                                                System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp");
                                                                image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf", true);
                                                                bitmap = new Bitmap(image, width, height);
                                                                bitmap.Save(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                                bitmap.Dispose();
                                                                image.Dispose();
                                                                System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf");
                                                            }
                                                            else if (pQuality == picQuality.Medium)
                                                            {
                                                                shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf", PowerPoint.PpShapeFormat.ppShapeFormatWMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                                shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                                image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", true);
                                                                width = image.Width;
                                                                height = image.Height;
                                                                image.Dispose();
                                                                System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp");
                                                                image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf", true);
                                                                bitmap = new Bitmap(image, width * 2, height * 2);
                                                                bitmap.Save(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                                bitmap.Dispose();
                                                                image.Dispose();
                                                                System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf");
                                                            }
                                                            else if (pQuality == picQuality.High)
                                                            {
                                                                shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".emf", PowerPoint.PpShapeFormat.ppShapeFormatEMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                                shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                                image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", true);
                                                                width = image.Width;
                                                                height = image.Height;
                                                                image.Dispose();
                                                                System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp");
                                                                image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".emf", true);
                                                                bitmap = new Bitmap(image, width * 2, height * 2);
                                                                bitmap.Save(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                                bitmap.Dispose();
                                                                image.Dispose();
                                                                System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".emf");
                                                            }
                                                            int shapeZOrder = shape.ZOrderPosition;
                                                            SWFCreator.GenImagePNG(1, false, -1, false, currentAssemblyPath + "\\bkg_shp" + shape.Name + ".png", System.Convert.ToInt32(calloutLeft), System.Convert.ToInt32(calloutTop), rotation, MstrShapeBehavior, 0, shapeZOrder, 0);
                                                            System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".png");
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (pQuality == picQuality.Default)
                                                    {
                                                        shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf", PowerPoint.PpShapeFormat.ppShapeFormatWMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                        shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                        image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", true);
                                                        width = image.Width;
                                                        height = image.Height;
                                                        image.Dispose();
                                                        System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp");
                                                        image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf", true);
                                                        bitmap = new Bitmap(image, width, height);
                                                        bitmap.Save(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                        bitmap.Dispose();
                                                        image.Dispose();
                                                        System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf");
                                                    }
                                                    else
                                                        if (pQuality == picQuality.Medium)
                                                        {
                                                            shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf", PowerPoint.PpShapeFormat.ppShapeFormatWMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                            shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                            image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", true);
                                                            width = image.Width;
                                                            height = image.Height;
                                                            image.Dispose();
                                                            System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp");
                                                            image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf", true);
                                                            bitmap = new Bitmap(image, width * 2, height * 2);
                                                            bitmap.Save(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                            bitmap.Dispose();
                                                            image.Dispose();
                                                            System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf");
                                                        }
                                                        else
                                                            if (pQuality == picQuality.High)
                                                            {
                                                                shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".emf", PowerPoint.PpShapeFormat.ppShapeFormatEMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                                shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                                image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", true);
                                                                width = image.Width;
                                                                height = image.Height;
                                                                image.Dispose();
                                                                System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp");
                                                                image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".emf", true);
                                                                bitmap = new Bitmap(image, width * 2, height * 2);
                                                                bitmap.Save(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                                bitmap.Dispose();
                                                                image.Dispose();
                                                                System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".emf");
                                                            }
                                                    float zeroRotation = 0;
                                                    int bkShapeZOrder = shape.ZOrderPosition;
                                                    SWFCreator.GenImagePNG(1, false, -1, false, currentAssemblyPath + "\\bkg_shp" + shape.Name + ".png", System.Convert.ToInt32(calloutLeft), System.Convert.ToInt32(calloutTop), zeroRotation, MstrShapeBehavior, 0, bkShapeZOrder, 0);
                                                    System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".png");
                                                }


                                        }

                                        #region callSlideCreator1
                                        SWFCreator OPT1SWFCreator = new SWFCreator();
                                        OPT1SWFCreator.Create(currentAssemblyPath + "\\Slides.xml", this);		// Call SWFCreator to initialize ProcessFile
                                        if (OPT1SWFCreator.GetSWFFileName() != "")
                                        {
                                            ListSWF += OPT1SWFCreator.GetSWFFileName() + ";";
                                        }
                                        SwfPath = currentAssemblyPath + "\\preview.swf";
                                        #endregion callSlideCreator1

                                    }

                                    //*** TitleMaster pic
                                    if (masterUsed == "TitleMaster")
                                    {
                                        slide.Master.Background.Export(currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber + ".wmf", PowerPoint.PpShapeFormat.ppShapeFormatWMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                        slide.Master.Background.Export(currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                        System.Drawing.Image image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber + ".bmp", true);
                                        int width = image.Width;
                                        int height = image.Height;
                                        image.Dispose();
                                        System.IO.File.Delete(currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber + ".bmp");
                                        image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber + ".wmf", true);
                                        Bitmap bitmap = new Bitmap(image, width, height);
                                        bitmap.Save(currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                        bitmap.Dispose();
                                        image.Dispose();
                                        System.IO.File.Delete(currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber + ".wmf");

                                        //** Using jpg because .wmf & (PowerPoint.PpShapeFormat.ppShapeFormatWMF) give it with squeezed on x-axis
                                        slide.Master.Background.Export(currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber + ".jpg", PowerPoint.PpShapeFormat.ppShapeFormatJPG, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                        String OPTNjpgfilename = (currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber + ".jpg");
                                        float rotation = slide.Master.Background.Rotation;
                                        String optionaljpgfilename = (currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber);
#if UNREGISTERED
                                        optionaljpgfilename = (currentAssemblyPath + "\\CustEmb" + slide.Background.Name + slide.SlideNumber);
                                        createWatermark(OPTNjpgfilename, optionaljpgfilename);
                                        SWFCreator.GenImageJPEG(2, true, true, -1, false, optionaljpgfilename + ".jpg", 0, 0, rotation, null, 0, 0, 0);
#else
                                        SWFCreator.GenImageJPEG(2, true, true, -1, false, optionaljpgfilename + ".jpg", 0, 0, rotation, null, 0, 0, 0);
#endif
                                        System.IO.File.Delete(currentAssemblyPath + "\\" + slide.Background.Name + slide.SlideNumber + ".png");

                                        ActiveDocObj.Application.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewMasterThumbnails;

                                        // Ungrouping, AdjustMasterShape and AdjustMasterTextBox are neccessary to get correct position of the sprites of the Masters
                                        foreach (PowerPoint.Shape shape in slide.Master.Shapes)
                                            UnGroup(shape);

                                        // Perform Adjust Shape of the this master as it were the other shapes
                                        AdjustMasterShape(slide.Master);
                                        AdjustMasterTextBox(slide.Master);

                                        foreach (PowerPoint.Shape this_shape in slide.Master.Shapes)
                                        {
                                            if (oddevenTitleMaster != 1)
                                            {
                                                CorrectRotatedText(this_shape, 1);
                                            }
                                            else
                                            {
                                                CorrectRotatedText(this_shape, 2);
                                            }
                                        }

                                        foreach (PowerPoint.Shape shape in slide.Master.Shapes)
                                        {
                                            string MstrShapeBehavior = null;

                                            double calloutLeft = 0.0000;
                                            double calloutTop = 0.0000;
                                            int shapeHeight = System.Convert.ToInt32(shape.Height);
                                            int shapeWidth = System.Convert.ToInt32(shape.Width);

                                            CalcCalloutPos(shape, ref calloutLeft, ref calloutTop, shapeHeight, shapeWidth);

                                            if (shape.Type == MsoShapeType.msoPicture || shape.Type == MsoShapeType.msoEmbeddedOLEObject)
                                            {
                                                shape.Export(currentAssemblyPath + "\\" + shape.Name + slide.SlideNumber + ".wmf", PowerPoint.PpShapeFormat.ppShapeFormatWMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                shape.Export(currentAssemblyPath + "\\" + shape.Name + slide.SlideNumber + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\" + shape.Name + slide.SlideNumber + ".bmp", true);
                                                width = image.Width;
                                                height = image.Height;
                                                image.Dispose();
                                                System.IO.File.Delete(currentAssemblyPath + "\\" + shape.Name + slide.SlideNumber + ".bmp");
                                                image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\" + shape.Name + slide.SlideNumber + ".wmf", true);
                                                bitmap = new Bitmap(image, width, height);
                                                bitmap.Save(currentAssemblyPath + "\\" + shape.Name + slide.SlideNumber + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                bitmap.Dispose();
                                                image.Dispose();
                                                System.IO.File.Delete(currentAssemblyPath + "\\" + shape.Name + slide.SlideNumber + ".wmf");

                                                //** Using jpg because .wmf & (PowerPoint.PpShapeFormat.ppShapeFormatWMF) give it with squeezed on x-axis
                                                String jpgfilename = (currentAssemblyPath + "\\" + shape.Name + slide.SlideNumber + ".jpg");
                                                shape.Export(jpgfilename, PowerPoint.PpShapeFormat.ppShapeFormatJPG, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                rotation = 0;
                                                optionaljpgfilename = (currentAssemblyPath + "\\" + shape.Name + slide.SlideNumber);
#if UNREGISTERED
                                               
                                                optionaljpgfilename = (currentAssemblyPath + "\\CustEmb" + shape.Name + slide.SlideNumber);
                                                createWatermark(jpgfilename, optionaljpgfilename);
                                                SWFCreator.GenImageJPEG(2, false, false, -1, false, optionaljpgfilename + ".jpg", System.Convert.ToInt32(shape.Left), System.Convert.ToInt32(shape.Top), rotation, MstrShapeBehavior, 0, 0, 0);
                                                System.IO.File.Delete((optionaljpgfilename) + ".jpg");

#else     
                                                 SWFCreator.GenImageJPEG(2, false, false, -1, false, optionaljpgfilename + ".jpg", System.Convert.ToInt32(shape.Left), System.Convert.ToInt32(shape.Top), rotation, MstrShapeBehavior, 0, 0, 0);
                                                 System.IO.File.Delete((optionaljpgfilename) + ".jpg");

#endif
                                                System.IO.File.Delete(currentAssemblyPath + "\\" + shape.Name + slide.SlideNumber + ".png");
                                            }
                                            else
                                                if (shape.HasTextFrame == MsoTriState.msoTrue)
                                                {
                                                    if (shape.Type != MsoShapeType.msoDiagram)
                                                    {
                                                        if (shape.Type == MsoShapeType.msoMedia)
                                                        {
                                                            if (shape.TextFrame.HasText == MsoTriState.msoTrue)
                                                            {
                                                                ParsMasterTextData(shape, 2);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            rotation = shape.Rotation;
                                                            shape.Rotation = 0;
                                                            if (pQuality == picQuality.Default)
                                                            {
                                                                shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf", PowerPoint.PpShapeFormat.ppShapeFormatWMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                                shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);

                                                                // (1) width & hieght
                                                                image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", true);
                                                                width = image.Width;
                                                                height = image.Height;
                                                                image.Dispose();
                                                                // (2) delete
                                                                System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp");
                                                                // (3) Create .PNG
                                                                image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf", true);
                                                                bitmap = new Bitmap(image, width, height);
                                                                bitmap.Save(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                                bitmap.Dispose();
                                                                image.Dispose();
                                                                // (4) delete
                                                                System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf");
                                                            }
                                                            else
                                                                if (pQuality == picQuality.Medium)
                                                                {
                                                                    shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf", PowerPoint.PpShapeFormat.ppShapeFormatWMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                                    shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);

                                                                    // (1) width & hieght
                                                                    image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", true);
                                                                    width = image.Width;
                                                                    height = image.Height;
                                                                    image.Dispose();
                                                                    // (2) delete
                                                                    System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp");
                                                                    // (3) Create .PNG
                                                                    image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf", true);
                                                                    bitmap = new Bitmap(image, width * 2, height * 2);
                                                                    bitmap.Save(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                                    bitmap.Dispose();
                                                                    image.Dispose();
                                                                    // (4) delete
                                                                    System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf");
                                                                }
                                                                else
                                                                    if (pQuality == picQuality.High)
                                                                    {
                                                                        shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".emf", PowerPoint.PpShapeFormat.ppShapeFormatEMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                                        shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);

                                                                        // (1) width & hieght
                                                                        image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", true);
                                                                        width = image.Width;
                                                                        height = image.Height;
                                                                        image.Dispose();
                                                                        // (2) delete
                                                                        System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp");
                                                                        // (3) Create .PNG
                                                                        image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".emf", true);
                                                                        bitmap = new Bitmap(image, width * 2, height * 2);
                                                                        bitmap.Save(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                                        bitmap.Dispose();
                                                                        image.Dispose();
                                                                        // (4) delete
                                                                        System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".emf");
                                                                    }
                                                            int shapeZOrder = shape.ZOrderPosition;
                                                            SWFCreator.GenImagePNG(2, false, -1, false, currentAssemblyPath + "\\bkg_shp" + shape.Name + ".png", System.Convert.ToInt32(calloutLeft), System.Convert.ToInt32(calloutTop), rotation, MstrShapeBehavior, 0, shapeZOrder, 0);
                                                            System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".png");

                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (pQuality == picQuality.Default)
                                                    {
                                                        shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf", PowerPoint.PpShapeFormat.ppShapeFormatWMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                        shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);

                                                        // (1) width & hieght
                                                        image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", true);
                                                        width = image.Width;
                                                        height = image.Height;
                                                        image.Dispose();
                                                        // (2) delete
                                                        System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp");
                                                        // (3) Create .PNG
                                                        image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf", true);
                                                        bitmap = new Bitmap(image, width, height);
                                                        bitmap.Save(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                        bitmap.Dispose();
                                                        image.Dispose();
                                                        // (4) delete
                                                        System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf");
                                                    }
                                                    else
                                                        if (pQuality == picQuality.Medium)
                                                        {
                                                            shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf", PowerPoint.PpShapeFormat.ppShapeFormatWMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                            shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);

                                                            // (1) width & hieght
                                                            image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", true);
                                                            width = image.Width;
                                                            height = image.Height;
                                                            image.Dispose();
                                                            // (2) delete
                                                            System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp");
                                                            // (3) Create .PNG
                                                            image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf", true);
                                                            bitmap = new Bitmap(image, width * 2, height * 2);
                                                            bitmap.Save(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                            bitmap.Dispose();
                                                            image.Dispose();
                                                            // (4) delete
                                                            System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".wmf");
                                                        }
                                                        else
                                                            if (pQuality == picQuality.High)
                                                            {
                                                                shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".emf", PowerPoint.PpShapeFormat.ppShapeFormatEMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                                shape.Export(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);

                                                                // (1) width & hieght
                                                                image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp", true);
                                                                width = image.Width;
                                                                height = image.Height;
                                                                image.Dispose();
                                                                // (2) delete
                                                                System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".bmp");
                                                                // (3) Create .PNG
                                                                image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".emf", true);
                                                                bitmap = new Bitmap(image, width * 2, height * 2);
                                                                bitmap.Save(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                                bitmap.Dispose();
                                                                image.Dispose();
                                                                // (4) delete
                                                                System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".emf");
                                                            }
                                                    float zeroRotation = 0;
                                                    int bkShapeZOrder = shape.ZOrderPosition;
                                                    SWFCreator.GenImagePNG(2, false, -1, false, currentAssemblyPath + "\\bkg_shp" + shape.Name + ".png", System.Convert.ToInt32(calloutLeft), System.Convert.ToInt32(calloutTop), zeroRotation, MstrShapeBehavior, 0, bkShapeZOrder, 0);
                                                    System.IO.File.Delete(currentAssemblyPath + "\\bkg_shp" + shape.Name + ".png");

                                                }
                                        }
                                    }
                                    #endregion createMasterSlideOPT1
                                }// end of first if in master
                            }
                            myCounterVal = 1;

                            ActiveDocObj.Application.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewSlide;

                            #region strTempFolder
                            string strTempFolderName = currentAssemblyPath + "\\EmbTemp";
                            // To create temp folder for Playing sound purpose 
                            if (!Directory.Exists(strTempFolderName))
                            {
                                Directory.CreateDirectory(strTempFolderName);
                            }
                            #endregion strTempFolder
                            foreach (PowerPoint.Shape shape in allShapes)
                            {
                                // 1st, UnGroup it to make the shapes within take its place (using ppGroupItems to align with next line (else you might have the shadow hiding the ungrouped items))
                                UnGroup(shape);
                            }

                            // group right behind the picture
                            GroupAllPics(slide);

                            // Perform Adjust for multiple groups et al ...
                            AdjustShape(slide);

                            // Perform Adjust for multiple Normal Text boxes ...
                            AdjustTextBox(slide);

                            // loop for hyper link action for normal text box in shape
                            for (int hyplink = 1;hyplink <= slide.Hyperlinks.Count;hyplink++)
                            {
                                try
                                {
                                    String txt = slide.Hyperlinks[hyplink].TextToDisplay;
                                    for (int p = 1; p <= slide.Shapes.Count; p++)
                                    {
                                        PowerPoint.Shape myShape = slide.Shapes[p];
                                        try
                                        {
                                            if (myShape.TextFrame.TextRange.Find(txt, 0, MsoTriState.msoTrue, MsoTriState.msoTrue).ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.Address != null)
                                            {
                                                PowerPointAppObj.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewNormal;
                                                PowerPointAppObj.ActiveWindow.View.GotoSlide(slide.SlideNumber);
                                                myShape.TextFrame.TextRange.Find(txt, 0, MsoTriState.msoTrue, MsoTriState.msoTrue).Select();
                                                PowerPointAppObj.ActiveWindow.Selection.TextRange.Font.Color.RGB = 0x0000FF;
                                            }
                                        }
                                        catch {}
                                    }
                                }
                                catch { }
                            }

                            foreach (PowerPoint.Shape this_shape in allShapes)
                            {
                                CorrectRotatedText(this_shape, 0);
                            }

                            // Sort the shapes by their animation order
                            int[] shpId = new int[(allShapes.Count + 1)];
                            int[] shpIndx = new int[(allShapes.Count + 1)];               // SortedsActions

                            try                                                           // start 2
                            {
                                for (int k = 0; k < allShapes.Count; k++)
                                {
                                    shpId[k] = k + 1;
                                    try
                                    {
                                        shpIndx[k] = allShapes[k + 1].AnimationSettings.AnimationOrder;
                                    }
                                    catch
                                    {
                                        shpIndx[k] = 0;
                                    }
                                }
                                for (int ss = 0; ss < allShapes.Count; ss++)                            // start3
                                {
                                    for (int st = 0; st < allShapes.Count - ss - 1; st++)               // start4
                                    {
                                        if (shpIndx[st] > shpIndx[st + 1])                              // start5
                                        {
                                            int shapeTemp = shpIndx[st];
                                            shpIndx[st] = shpIndx[st + 1];
                                            shpIndx[st + 1] = shapeTemp;

                                            shapeTemp = shpId[st];

                                            shpId[st] = shpId[st + 1];
                                            shpId[st + 1] = shapeTemp;
                                        } // end of start 5
                                    }     // end of start 4
                                }         // end of start 3
                            }             // end of start 2
                            catch (Exception)
                            {
                            }

                            // get Shape sequence
                            for (int k = 0; k < allShapes.Count; k++)
                            {
                                PowerPoint.Shape shape = allShapes[shpId[k]];
                                xmlSW_shape.WriteStartElement("Shape");
                                myCounterVal++;

                                shpId[k]++;
                                int zOrderValue = shape.ZOrderPosition + zOrderExtra + 1;
                                xmlSW_shape.WriteElementString("ZOrder", zOrderValue.ToString());

                                if (shape.AnimationSettings.Animate == Microsoft.Office.Core.MsoTriState.msoTrue)
                                {
                                    try
                                    {
                                        if (shape.AnimationSettings.EntryEffect == PowerPoint.PpEntryEffect.ppEffectCut && shape.Type != MsoShapeType.msoPlaceholder)
                                        {
                                            xmlSW_shape.WriteElementString("Transition", PowerPoint.PpEntryEffect.ppEffectWipeLeft.ToString());
                                        }
                                        else
                                        {
                                            xmlSW_shape.WriteElementString("Transition", shape.AnimationSettings.EntryEffect.ToString());
                                        }
                                    }
                                    catch
                                    {
                                        xmlSW_shape.WriteElementString("Transition", PowerPoint.PpEntryEffect.ppEffectWipeLeft.ToString());
                                    }

                                    if (shape.AnimationSettings.AdvanceMode == PowerPoint.PpAdvanceMode.ppAdvanceOnTime)
                                    {
                                        xmlSW_shape.WriteElementString("AutomaticAppear", shape.AnimationSettings.AdvanceTime.ToString());
                                    }
                                    else
                                    {
                                        xmlSW_shape.WriteElementString("AutomaticAppear", "-1");
                                    }
                                }
                                else
                                {
                                    xmlSW_shape.WriteElementString("Transition", PowerPoint.PpEntryEffect.ppEffectCut.ToString());
                                }


                                if (shape.Type == MsoShapeType.msoMedia)
                                {
                                    if (shape.MediaType == PowerPoint.PpMediaType.ppMediaTypeSound)
                                    {
                                        try
                                        {
                                            string url = shape.LinkFormat.SourceFullName;
                                            FileInfo file = new FileInfo(url);
                                            if (file.Exists)
                                            {
                                                int startIndex = url.LastIndexOf("\\");
                                                string destUrl = currentAssemblyPath + url.Substring(startIndex);
                                                destUrl = destUrl.Replace(".wav", ".mp3");
                                                if (url.EndsWith(".mp3"))
                                                {
                                                    File.Copy(url, destUrl);
                                                    xmlSW_shape.WriteElementString("MediaFilePath", destUrl);
                                                }
                                                else if (url.EndsWith(".wav"))
                                                {
                                                    SWFLib.Convert(HomeDir + "\\converter.exe", url, currentAssemblyPath);
                                                    File.Copy(HomeDir + "\\output" + destUrl.Substring(destUrl.LastIndexOf("\\")), destUrl, true);
                                                    xmlSW_shape.WriteElementString("MediaFilePath", destUrl);
                                                }
                                            }
                                            else
                                            {
                                                MessageBox.Show(prg, "File not found : " + url + "\nPlease verify the correct file path.", "MelraRex");
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            try
                                            {
                                                // Create a temperory object
                                                shape.Select(MsoTriState.msoTrue);
                                                shape.Copy();
                                                // Create a temperory presentation
                                                PowerPoint.Presentation p = null;
                                                PowerPoint._Application app = Connect.applicationObject;

                                                app.Presentations.Add(MsoTriState.msoTrue);
                                                app.ActivePresentation.Slides.Add(1, PowerPoint.PpSlideLayout.ppLayoutBlank);

                                                app.ActiveWindow.View.GotoSlide(1);
                                                // Paste the object to the presentation
                                                p = PowerPointAppObj.ActivePresentation;
                                                p.Slides[1].Shapes.Paste();
                                                // Save the presentation
                                                p.SaveAs((strTempFolderName + "\\sound.ppt"), PowerPoint.PpSaveAsFileType.ppSaveAsPresentation, MsoTriState.msoTrue);
                                                // Publish it to html
                                                PowerPoint.PublishObject obj = app.ActivePresentation.PublishObjects[1];
                                                obj.FileName = (strTempFolderName + "\\sound.htm");
                                                obj.SourceType = PowerPoint.PpPublishSourceType.ppPublishSourceTypeSlide;
                                                obj.RangeStart = p.Slides.Count;
                                                obj.RangeEnd = p.Slides.Count;
                                                obj.Publish();
                                                // Get the wav file
                                                string[] wavFile = Directory.GetFiles(strTempFolderName + "\\sound_files", "*.wav");
                                                // Copy it to the OriginalDocPath
                                                System.IO.File.Copy(wavFile[0], (strTempFolderName + "\\" + shape.Name + slide.SlideNumber + ".wav"), true);

                                                System.IO.File.Delete(wavFile[0]);
                                                p.Close();
                                                Directory.Delete(strTempFolderName + "\\sound_files", true);

                                                String url = (strTempFolderName + "\\" + shape.Name + slide.SlideNumber + ".wav");
                                                // Copy it to the temp path
                                                int startIndex = url.LastIndexOf("\\");
                                                string destUrl = currentAssemblyPath + url.Substring(startIndex);
                                                destUrl = destUrl.Replace(".wav", ".mp3");
                                                if (url.EndsWith(".mp3"))
                                                {
                                                    File.Copy(url, destUrl);
                                                    xmlSW_shape.WriteElementString("MediaFilePath", destUrl);
                                                }
                                                else if (url.EndsWith(".wav"))
                                                {
                                                    SWFLib.Convert(HomeDir + "\\converter.exe", url, currentAssemblyPath);
                                                    File.Copy(HomeDir + "\\output" + destUrl.Substring(destUrl.LastIndexOf("\\")), destUrl, true);
                                                    xmlSW_shape.WriteElementString("MediaFilePath", destUrl);
                                                }
                                                Directory.Delete(strTempFolderName, true);
                                            }
                                            catch (Exception)
                                            {
                                                MessageBox.Show(prg, "Error while trying to create temporary embedded sound file from PowerPoint file ! ", "MelraRex");
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    double calloutLeft = 0.0000;
                                    double calloutTop = 0.0000;
                                    int shapeHeight = System.Convert.ToInt32(shape.Height);
                                    int shapeWidth = System.Convert.ToInt32(shape.Width);

                                    CalcCalloutPos(shape, ref calloutLeft, ref calloutTop, shapeHeight, shapeWidth);

                                    if (shape.Type == MsoShapeType.msoPicture || shape.Type == MsoShapeType.msoEmbeddedOLEObject)
                                    {
                                        bdisplayProgressOnce = false;
                                        float rotation = 0;
                                        shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                        shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".gif", PowerPoint.PpShapeFormat.ppShapeFormatGIF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                        shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".wmf", PowerPoint.PpShapeFormat.ppShapeFormatWMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                        shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".emf", PowerPoint.PpShapeFormat.ppShapeFormatEMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);

                                        Image img = null;
                                        switch (pQuality)
                                        {
                                            case picQuality.Default:
                                                {
                                                    img = Bitmap.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".bmp");
                                                }
                                                break;
                                            case picQuality.Medium:
                                                {
                                                    img = Bitmap.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".gif");
                                                }
                                                break;
                                            case picQuality.High:
                                                {
                                                    img = Bitmap.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".wmf");
                                                }
                                                break;
                                        }
                                        if (img != null)
                                            img.Dispose();

                                        try
                                        {
                                            if (shape.PictureFormat.TransparentBackground == MsoTriState.msoTrue)
                                            {
                                                if (pQuality == picQuality.Default)
                                                {
                                                    Bitmap img1 = new Bitmap(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".gif");
                                                    img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".gif", System.Drawing.Imaging.ImageFormat.Gif);
                                                    img1.Dispose();
                                                    img = Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".gif", true);
                                                    img1 = new System.Drawing.Bitmap(img, img.Width, img.Height);
                                                    img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                    img1.Dispose();
                                                }
                                                if (pQuality == picQuality.Medium)
                                                {
                                                    Bitmap img1 = new Bitmap(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".emf");
                                                    img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-1" + slideCount + ".emf", System.Drawing.Imaging.ImageFormat.Emf);
                                                    img1.Dispose();
                                                    img = Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-1" + slideCount + ".emf", true);
                                                    img1 = new System.Drawing.Bitmap(img, img.Width * 2, img.Height * 2);
                                                    img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                    img1.Dispose();
                                                }
                                                if (pQuality == picQuality.High)
                                                {
                                                    Bitmap img1 = new Bitmap(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".emf");
                                                    img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".emf", System.Drawing.Imaging.ImageFormat.Emf);
                                                    img1.Dispose();
                                                    img = Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".emf", true);
                                                    img1 = new System.Drawing.Bitmap(img, img.Width * 2, img.Height * 2);
                                                    img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                    img1.Dispose();
                                                }
                                            }
                                            else
                                            {
                                                if (pQuality == picQuality.Default)
                                                {
                                                    Bitmap img1 = new Bitmap(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".wmf");
                                                    img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".wmf", System.Drawing.Imaging.ImageFormat.Wmf);
                                                    img1.Dispose();
                                                    img = Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".wmf", true);
                                                    img1 = new System.Drawing.Bitmap(img, img.Width, img.Height);
                                                    img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                    img1.Dispose();
                                                }
                                                if (pQuality == picQuality.Medium)
                                                {
                                                    Bitmap img1 = new Bitmap(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".wmf");
                                                    img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-1" + slideCount + ".wmf", System.Drawing.Imaging.ImageFormat.Wmf);
                                                    img1.Dispose();
                                                    img = Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-1" + slideCount + ".wmf", true);
                                                    img1 = new System.Drawing.Bitmap(img, img.Width * 2, img.Height * 2);
                                                    img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                    img1.Dispose();
                                                }
                                                if (pQuality == picQuality.High)
                                                {
                                                    Bitmap img1 = new Bitmap(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".emf");
                                                    img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".emf", System.Drawing.Imaging.ImageFormat.Emf);
                                                    img1.Dispose();
                                                    img = Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".emf", true);
                                                    img1 = new System.Drawing.Bitmap(img, img.Width * 2, img.Height * 2);
                                                    img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                    img1.Dispose();
                                                }
                                            }
                                        }
                                        catch { }
                                        if (img != null)
                                            img.Dispose();

                                        xmlSW_shape.WriteElementString("Rotation", rotation.ToString());
                                        xmlSW_shape.WriteElementString("LocationX", Convert.ToInt32(calloutLeft).ToString());
                                        xmlSW_shape.WriteElementString("LocationY", Convert.ToInt32(calloutTop).ToString());
                                        xmlSW_shape.WriteElementString("Height", shapeHeight.ToString());
                                        xmlSW_shape.WriteElementString("Width", shapeWidth.ToString());
                                        if (!IsGrouped(shape))
                                        {
                                            // get Hyperlink Also
                                            if (shape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Action == PowerPoint.PpActionType.ppActionHyperlink)
                                            {
                                                PowerPoint.Hyperlink link = shape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink;
                                                Url = link.Address;
                                                xmlSW_shape.WriteElementString("ShpUrl", Url);
                                            }
                                        }
                                        xmlSW_shape.WriteElementString("Image", currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png");

                                    }
                                    else
                                        if (shape.HasTextFrame == MsoTriState.msoTrue)                        //Explicit to "else if" --> you may have a picture with textframe
                                        {
                                            if (shape.Type == MsoShapeType.msoTextBox || shape.Type == MsoShapeType.msoPlaceholder)
                                            {
                                                float rotation = shape.Rotation;
                                                // <1> write the rotation
                                                xmlSW_shape.WriteElementString("Rotation", rotation.ToString());

                                                bool bShpIsEmptyTxtbx = ParsTextData(shape, slide, xmlSW_shape);
                                                if( bManualAlpha == true && bShpIsEmptyTxtbx == false)
                                                    bdisplayProgressOnce = false;

                                                InsertHyperlink(shape, slide, xmlSW_shape);
                                            }
                                            else
                                                if (shape.Fill.Transparency > 0)
                                                {
                                                    bdisplayProgressOnce = false;
                                                    float rotation = shape.Rotation;
                                                    shape.Rotation = 0;
                                                    if (shape.AutoShapeType == MsoAutoShapeType.msoShapeMixed)
                                                    {
                                                        shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".wmf", PowerPoint.PpShapeFormat.ppShapeFormatWMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                        shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".png", PowerPoint.PpShapeFormat.ppShapeFormatPNG, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                        shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                        System.Drawing.Image image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".bmp", true);
                                                        int width = image.Width;
                                                        int height = image.Height;
                                                        image.Dispose();
                                                        image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".png", true);
                                                        Bitmap bitmap = new Bitmap(image, width, height);
                                                        bitmap.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".jpg", System.Drawing.Imaging.ImageFormat.Jpeg);
                                                        bitmap.Dispose();
                                                        image.Dispose();
                                                        xmlSW_shape.WriteElementString("Rotation", rotation.ToString());
                                                        xmlSW_shape.WriteElementString("LocationX", Convert.ToInt32(calloutLeft).ToString());
                                                        xmlSW_shape.WriteElementString("LocationY", Convert.ToInt32(calloutTop).ToString());
                                                        xmlSW_shape.WriteElementString("Height", shapeHeight.ToString());
                                                        xmlSW_shape.WriteElementString("Width", shapeWidth.ToString());
                                                        if (!IsGrouped(shape))
                                                        {
                                                            try
                                                            {
                                                                if (shape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Action == PowerPoint.PpActionType.ppActionHyperlink)
                                                                {
                                                                    PowerPoint.Hyperlink link = shape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink;
                                                                    Url = link.Address;
                                                                    xmlSW_shape.WriteElementString("ShpUrl", Url);
                                                                }
                                                            }
                                                            catch { }
                                                        }
                                                        xmlSW_shape.WriteElementString("Image", currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".jpg");
                                                    }
                                                    else
                                                    {
                                                        shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                        shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".wmf", PowerPoint.PpShapeFormat.ppShapeFormatWMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                        shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".emf", PowerPoint.PpShapeFormat.ppShapeFormatEMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                        shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".gif", PowerPoint.PpShapeFormat.ppShapeFormatGIF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                        shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".png", PowerPoint.PpShapeFormat.ppShapeFormatPNG, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                        shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".jpg", PowerPoint.PpShapeFormat.ppShapeFormatJPG, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                        System.Drawing.Image image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".bmp", true);
                                                        int width = image.Width;
                                                        int height = image.Height;
                                                        image.Dispose();

                                                        if (pQuality == picQuality.Default)
                                                        {
                                                            Bitmap img1 = new Bitmap(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".wmf");
                                                            img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".wmf", System.Drawing.Imaging.ImageFormat.Emf);
                                                            img1.Dispose();
                                                            image = Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".wmf", true);
                                                            img1 = new System.Drawing.Bitmap(image, width, height);
                                                            img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                            img1.Dispose();
                                                            image.Dispose();
                                                        }
                                                        if (pQuality == picQuality.Medium)
                                                        {
                                                            Bitmap img1 = new Bitmap(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".wmf");
                                                            img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-1" + slideCount + ".wmf", System.Drawing.Imaging.ImageFormat.Emf);
                                                            img1.Dispose();
                                                            image = Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-1" + slideCount + ".wmf", true);
                                                            img1 = new System.Drawing.Bitmap(image, width * 2, height * 2);
                                                            img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                            img1.Dispose();
                                                            image.Dispose(); // Can't delete an image which is still in use.
                                                            File.Delete(currentAssemblyPath + "\\" + shape.Name + myCounterVal
                                                                      + "-" + slideCount + ".wmf");
                                                        }
                                                        if (pQuality == picQuality.High)
                                                        {
                                                            Bitmap img1 = new Bitmap(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".emf");
                                                            img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".emf", System.Drawing.Imaging.ImageFormat.Emf);
                                                            img1.Dispose();
                                                            image = Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".emf", true);
                                                            img1 = new System.Drawing.Bitmap(image, width * 2, height * 2);
                                                            img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                            img1.Dispose();
                                                            image.Dispose();
                                                            
                                                            File.Delete(currentAssemblyPath + "\\" + shape.Name + myCounterVal
                                                                      + "-" + slideCount + ".emf");
                                                        }
                                                        xmlSW_shape.WriteElementString("Rotation", rotation.ToString());
                                                        xmlSW_shape.WriteElementString("LocationX", Convert.ToInt32(calloutLeft).ToString());
                                                        xmlSW_shape.WriteElementString("LocationY", Convert.ToInt32(calloutTop).ToString());
                                                        xmlSW_shape.WriteElementString("Height", shapeHeight.ToString());
                                                        xmlSW_shape.WriteElementString("Width", shapeWidth.ToString());
                                                        if (!IsGrouped(shape))
                                                        {
                                                            // get Hyperlink Also
                                                            try
                                                            {
                                                                if (shape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Action == PowerPoint.PpActionType.ppActionHyperlink)
                                                                {
                                                                    PowerPoint.Hyperlink link = shape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink;
                                                                    Url = link.Address;
                                                                    xmlSW_shape.WriteElementString("ShpUrl", Url);
                                                                }
                                                            }
                                                            catch { }
                                                        }
                                                        xmlSW_shape.WriteElementString("Image", currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png");
                                                    }
                                                    bManualAlpha = true;
                                                }
                                                else
                                                {
                                                    bdisplayProgressOnce = false;
                                                    float rotation = shape.Rotation;
                                                    shape.Rotation = 0;
                                                    shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                    shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".wmf", PowerPoint.PpShapeFormat.ppShapeFormatWMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                    shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".emf", PowerPoint.PpShapeFormat.ppShapeFormatEMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                    shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".gif", PowerPoint.PpShapeFormat.ppShapeFormatGIF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                    shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".png", PowerPoint.PpShapeFormat.ppShapeFormatPNG, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                    shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".jpg", PowerPoint.PpShapeFormat.ppShapeFormatJPG, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                    System.Drawing.Image image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".bmp", true);
                                                    int width = image.Width;
                                                    int height = image.Height;
                                                    image.Dispose();

                                                    if (pQuality == picQuality.Default)
                                                    {
                                                        Bitmap img1 = new Bitmap(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".emf");
                                                        img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".wmf", System.Drawing.Imaging.ImageFormat.Wmf);
                                                        img1.Dispose();
                                                        image = Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".wmf", true);
                                                        img1 = new System.Drawing.Bitmap(image, width, height);
                                                        img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                        img1.Dispose();
                                                        image.Dispose();
                                                        File.Delete(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".wmf");


                                                    }
                                                    else
                                                        if (pQuality == picQuality.Medium)
                                                        {
                                                            Bitmap img1 = new Bitmap(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".wmf");
                                                            img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-1" + slideCount + ".wmf", System.Drawing.Imaging.ImageFormat.Wmf);
                                                            img1.Dispose();
                                                            image = Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-1" + slideCount + ".wmf", true);
                                                            img1 = new System.Drawing.Bitmap(image, width * 2, height * 2);
                                                            img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                            img1.Dispose();
                                                            image.Dispose(); // Can't delete an image which is still in use.
                                                            File.Delete(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".wmf");
                                                        }
                                                        else
                                                            if (pQuality == picQuality.High)
                                                            {
                                                                Bitmap img1 = new Bitmap(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".emf");
                                                                img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".wmf", System.Drawing.Imaging.ImageFormat.Wmf);
                                                                img1.Dispose();
                                                                image = Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".wmf", true);
                                                                img1 = new System.Drawing.Bitmap(image, width * 2, height * 2);
                                                                img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                                img1.Dispose();
                                                                image.Dispose(); // Can't delete an image which is still in use.
                                                                File.Delete(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".wmf");
                                                            }
                                                    xmlSW_shape.WriteElementString("Rotation", rotation.ToString());
                                                    xmlSW_shape.WriteElementString("LocationX", Convert.ToInt32(calloutLeft).ToString());
                                                    xmlSW_shape.WriteElementString("LocationY", Convert.ToInt32(calloutTop).ToString());
                                                    xmlSW_shape.WriteElementString("Height", shapeHeight.ToString());
                                                    xmlSW_shape.WriteElementString("Width", shapeWidth.ToString());
                                                    if (!IsGrouped(shape))
                                                    {
                                                        // get Hyperlink Also
                                                        try
                                                        {
                                                            if (shape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Action == PowerPoint.PpActionType.ppActionHyperlink)
                                                            {
                                                                PowerPoint.Hyperlink link = shape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink;
                                                                Url = link.Address;
                                                                xmlSW_shape.WriteElementString("ShpUrl", Url);
                                                            }
                                                        }
                                                        catch { }
                                                    }
                                                    xmlSW_shape.WriteElementString("Image", currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png");
                                                }
                                        }
                                        else
                                            if (shape.Type == MsoShapeType.msoAutoShape)
                                            {
                                                bManualAlpha = true;
                                                float rotation = shape.Rotation;
                                                shape.Rotation = 0;
                                                shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".wmf", PowerPoint.PpShapeFormat.ppShapeFormatWMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".emf", PowerPoint.PpShapeFormat.ppShapeFormatEMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".gif", PowerPoint.PpShapeFormat.ppShapeFormatGIF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".png", PowerPoint.PpShapeFormat.ppShapeFormatPNG, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".jpg", PowerPoint.PpShapeFormat.ppShapeFormatJPG, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                System.Drawing.Image image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".bmp", true);
                                                int width = image.Width;
                                                int height = image.Height;
                                                image.Dispose();

                                                if (pQuality == picQuality.Default)
                                                {
                                                    Bitmap img1 = new Bitmap(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".emf");
                                                    img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".wmf", System.Drawing.Imaging.ImageFormat.Emf);
                                                    img1.Dispose();
                                                    image = Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".wmf", true);
                                                    img1 = new System.Drawing.Bitmap(image, width, height);
                                                    img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                    img1.Dispose();
                                                    image.Dispose(); // Can't delete an image which is still in use.
                                                    File.Delete(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".wmf");
                                                }
                                                else
                                                    if (pQuality == picQuality.Medium)
                                                    {
                                                        Bitmap img1 = new Bitmap(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".wmf");
                                                        img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".wmf", System.Drawing.Imaging.ImageFormat.Wmf);
                                                        img1.Dispose();
                                                        image = Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".wmf", true);
                                                        img1 = new System.Drawing.Bitmap(image, width * 2, height * 2);
                                                        img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                        img1.Dispose();
                                                        image.Dispose(); // Can't delete an image which is still in use.
                                                        File.Delete(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".wmf");
                                                    }
                                                    else
                                                        if (pQuality == picQuality.High)
                                                        {
                                                            Bitmap img1 = new Bitmap(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".emf");
                                                            img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".emf", System.Drawing.Imaging.ImageFormat.Emf);
                                                            img1.Dispose();
                                                            image = Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".emf", true);
                                                            img1 = new System.Drawing.Bitmap(image, width * 2, height * 2);
                                                            img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                            img1.Dispose();
                                                            image.Dispose(); // Can't delete an image which is still in use.
                                                            File.Delete(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".emf");
                                                        }
                                                xmlSW_shape.WriteElementString("Rotation", rotation.ToString());
                                                xmlSW_shape.WriteElementString("LocationX", Convert.ToInt32(calloutLeft).ToString());
                                                xmlSW_shape.WriteElementString("LocationY", Convert.ToInt32(calloutTop).ToString());
                                                xmlSW_shape.WriteElementString("Height", shapeHeight.ToString());
                                                xmlSW_shape.WriteElementString("Width", shapeWidth.ToString());
                                                if (!IsGrouped(shape))
                                                {
                                                    // get Hyperlink Also
                                                    try
                                                    {
                                                        if (shape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Action == PowerPoint.PpActionType.ppActionHyperlink)
                                                        {
                                                            PowerPoint.Hyperlink link = shape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink;
                                                            Url = link.Address;
                                                            xmlSW_shape.WriteElementString("ShpUrl", Url);
                                                        }
                                                    }
                                                    catch { }
                                                }
                                                xmlSW_shape.WriteElementString("Image", currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png");
                                            }
                                            else
                                                if (shape.Type == MsoShapeType.msoFreeform)
                                                {
                                                    bManualAlpha = true;
                                                    float rotation = shape.Rotation;
                                                    shape.Rotation = 0;

                                                    shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".bmp", PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                    shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".wmf", PowerPoint.PpShapeFormat.ppShapeFormatWMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                    shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".emf", PowerPoint.PpShapeFormat.ppShapeFormatEMF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                    shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".gif", PowerPoint.PpShapeFormat.ppShapeFormatGIF, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                    shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".png", PowerPoint.PpShapeFormat.ppShapeFormatPNG, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                    shape.Export(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".jpg", PowerPoint.PpShapeFormat.ppShapeFormatJPG, 0, 0, PowerPoint.PpExportMode.ppClipRelativeToSlide);
                                                    System.Drawing.Image image = System.Drawing.Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".bmp", true);
                                                    int width = image.Width;
                                                    int height = image.Height;
                                                    image.Dispose();     


                                                    if (pQuality == picQuality.Default)
                                                    {
                                                        Bitmap img1 = new Bitmap(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".wmf");
                                                        img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".wmf", System.Drawing.Imaging.ImageFormat.Wmf);
                                                        img1.Dispose();
                                                        image = Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".wmf", true);
                                                        img1 = new System.Drawing.Bitmap(image, width, height);
                                                        img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                        img1.Dispose();
                                                        image.Dispose(); // Can't delete an image which is still in use.
                                                        File.Delete(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".wmf");
                                                    }
                                                    else
                                                        if (pQuality == picQuality.Medium)
                                                        {
                                                            Bitmap img1 = new Bitmap(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".wmf");
                                                            img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".wmf", System.Drawing.Imaging.ImageFormat.Wmf);
                                                            img1.Dispose();
                                                            image = Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".wmf", true);
                                                            img1 = new System.Drawing.Bitmap(image, width * 2, height * 2);
                                                            img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                            img1.Dispose();
                                                            image.Dispose(); // Can't delete an image which is still in use.
                                                            File.Delete(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".wmf");
                                                        }
                                                        else
                                                            if (pQuality == picQuality.High)
                                                            {
                                                                Bitmap img1 = new Bitmap(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-" + slideCount + ".emf");
                                                                img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".emf", System.Drawing.Imaging.ImageFormat.Emf);
                                                                img1.Dispose();
                                                                image = Image.FromFile(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".emf", true);
                                                                img1 = new System.Drawing.Bitmap(image, width * 2, height * 2);
                                                                img1.Save(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                                img1.Dispose();
                                                                image.Dispose(); // Can't delete an image which is still in use.
                                                                File.Delete(currentAssemblyPath + "\\" + shape.Name + myCounterVal + "_" + slideCount + ".emf");
                                                            }
                                                    xmlSW_shape.WriteElementString("Rotation", rotation.ToString());
                                                    xmlSW_shape.WriteElementString("LocationX", Convert.ToInt32(calloutLeft).ToString());
                                                    xmlSW_shape.WriteElementString("LocationY", Convert.ToInt32(calloutTop).ToString());
                                                    xmlSW_shape.WriteElementString("Height", shapeHeight.ToString());
                                                    xmlSW_shape.WriteElementString("Width", shapeWidth.ToString());
                                                    if (!IsGrouped(shape))
                                                    {
                                                        // get Hyperlink Also
                                                        try
                                                        {
                                                            if (shape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Action == PowerPoint.PpActionType.ppActionHyperlink)
                                                            {
                                                                PowerPoint.Hyperlink link = shape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink;
                                                                Url = link.Address;
                                                                xmlSW_shape.WriteElementString("ShpUrl", Url);
                                                            }
                                                        }
                                                        catch { }
                                                    }
                                                    xmlSW_shape.WriteElementString("Image", currentAssemblyPath + "\\" + shape.Name + myCounterVal + "-A" + slideCount + ".png");
                                                }
                                }

                                xmlSW_shape.WriteEndElement();            // end of Shape
                            }
                            if (slide.FollowMasterBackground == Microsoft.Office.Core.MsoTriState.msoTrue)
                            {
                                if (allShapes.Count == 0 || bdisplayProgressOnce == true)
                                {
                                    xmlSW_shape.WriteElementString("Blank", "1");
                                }
                            }

                            xmlSW_shape.WriteEndElement();  // End of the Slide Element

                        } // end of if

                    } // end of the <foreach slide in ppt-file>

                } // end of the integer <foreach in slideRange>

                if (prg != null)
                    prg.Dispose();

                xmlSW_shape.Close();

                if (chkIndividualSWF.Checked == false)
                {
                    ActiveDocObj.Save(); 
                    ActiveDocObj.Close();
                    //get back to the old file for older systems (other hardware etc).
                    if (PowerPointAppObj.Version != "9.0")
                    {
                        PowerPointAppObj.Presentations.Open(OrgFileName, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
                    }
                    else
                    {
                        PowerPointAppObj.Presentations.OpenOld(OrgFileName, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
                    }
                    File.Delete(currentAssemblyPath + "\\temp.ppt");
                    ActiveDocObj = PowerPointAppObj.ActivePresentation;
                }

                SWFCreator creator = new SWFCreator();
                creator.Create(currentAssemblyPath + "\\Slides.xml", this);		// Call SWFCreator to initialize ProcessFile
                
                ListSWF += creator.GetSWFFileName() + ";";
                SwfPath = currentAssemblyPath + "\\preview.swf";


            }
            catch (Exception)
            {
                if (prg != null)
                    prg.Dispose();
                if (xmlSW_shape != null)
                {
                    xmlSW_shape.Close();
                }
                PowerPointAppObj.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewSlide;
                // The abort ends the run in the Convert button's handler, which shows the failure
                // and closes the copy through ActiveDocObj; so it comes after the writer and the
                // view are reset and before ActiveDocObj is released.
                try
                {
                    Thread.CurrentThread.Abort();
                }
                catch { }
                ActiveDocObj = null;
                IsConverting = false;
            }
            PowerPointAppObj.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewSlide;
        }
    }
}
