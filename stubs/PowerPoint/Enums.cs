// Plain stand-in for PowerPoint (the host program), not PowerPoint itself: the enumerations the
// add-in names, with PowerPoint's numbers. Values the add-in never names stay unnamed.
namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0 }

    public enum MsoShapeType
    {
        msoAutoShape = 1, msoCallout = 2, msoFreeform = 5, msoGroup = 6, msoEmbeddedOLEObject = 7,
        msoLine = 9, msoPicture = 13, msoPlaceholder = 14, msoMedia = 16, msoTextBox = 17, msoDiagram = 21
    }

    public enum MsoAutoShapeType
    {
        msoShapeMixed = -2, msoShapeRectangle = 1, msoShapeIsoscelesTriangle = 7, msoShapeOval = 9,
        msoShapeRightArrow = 33, msoShapeRightArrowCallout = 53, msoShapeLeftArrowCallout = 54,
        msoShapeUpArrowCallout = 55, msoShapeDownArrowCallout = 56, msoShapeFlowchartConnector = 73,
        msoShapeRectangularCallout = 105, msoShapeRoundedRectangularCallout = 106, msoShapeOvalCallout = 107,
        msoShapeCloudCallout = 108, msoShapeLineCallout1 = 109
    }

    public enum MsoCalloutType { msoCalloutOne = 1, msoCalloutTwo = 2, msoCalloutThree = 3, msoCalloutFour = 4 }
    public enum MsoConnectorType { msoConnectorStraight = 1, msoConnectorElbow = 2, msoConnectorCurve = 3 }
    public enum MsoHorizontalAnchor { msoAnchorCenter = 2 }
    public enum MsoVerticalAnchor { msoAnchorMiddle = 3 }
    public enum MsoHyperlinkType { msoHyperlinkRange = 0, msoHyperlinkShape = 1 }
    public enum MsoTextOrientation { msoTextOrientationHorizontal = 1, msoTextOrientationVerticalFarEast = 4 }
    public enum MsoZOrderCmd { msoBringToFront = 0, msoSendBackward = 3 }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpExportMode { ppRelativeToSlide = 1, ppClipRelativeToSlide = 2 }
    public enum PpShapeFormat { ppShapeFormatGIF = 0, ppShapeFormatJPG = 1, ppShapeFormatPNG = 2, ppShapeFormatBMP = 3, ppShapeFormatWMF = 4, ppShapeFormatEMF = 5 }
    public enum PpMouseActivation { ppMouseClick = 1 }
    public enum PpViewType { ppViewSlide = 1, ppViewSlideMaster = 2, ppViewTitleMaster = 8, ppViewNormal = 9, ppViewMasterThumbnails = 12 }
    public enum PpActionType { ppActionNone = 0, ppActionHyperlink = 7 }
    public enum PpAutoSize { ppAutoSizeShapeToFitText = 2 }
    public enum PpAdvanceMode { ppAdvanceOnTime = 2 }
    public enum PpSaveAsFileType { ppSaveAsPresentation = 1 }
    public enum PpNumberedBulletStyle { ppBulletArabicParenRight = 2 }
    public enum PpBulletType { ppBulletNumbered = 2 }
    public enum PpEntryEffect { ppEffectCut = 257, ppEffectWipeLeft = 2817 }
    public enum PpSlideLayout { ppLayoutBlank = 12 }
    public enum PpPublishSourceType { ppPublishSourceTypeSlide = 2 }
    public enum PpMediaType { ppMediaTypeSound = 2 }
    public enum PpColorSchemeIndex { ppAccent2 = 7 }
    public enum PpParagraphAlignment { ppAlignLeft = 1, ppAlignCenter = 2, ppAlignRight = 3 }
}
