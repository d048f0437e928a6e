namespace Bririrex.KeFirma.WPFClient {
    public class RetAPIKeAzienda
    {
        [Newtonsoft.Json.JsonProperty("statusCode")]
        public long StatusCode { get; set; }
        [Newtonsoft.Json.JsonProperty("message")]
        public string Message { get; set; }
        [Newtonsoft.Json.JsonProperty("id")]
        public long Id { get; set; }

        [Newtonsoft.Json.JsonProperty("fileContent")]
        public byte[] FileContent { get; set; }

        [Newtonsoft.Json.JsonProperty("fileName")]
        public string FileName { get; set; }
    }
}
namespace Florentis {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// DynamicCaptureResult
    /// </summary>
    [TypeIdentifierAttribute("A3A5C7D3-0D07-40F6-905F-B0C501538CB6", "Florentis.DynamicCaptureResult")]
    public enum DynamicCaptureResult
    {
        
        /// <summary>
        /// DynCaptOK
        /// </summary>
        DynCaptOK = 0,
        
        /// <summary>
        /// DynCaptCancel
        /// </summary>
        DynCaptCancel = 1,
        
        /// <summary>
        /// DynCaptPadError
        /// </summary>
        DynCaptPadError = 100,
        
        /// <summary>
        /// DynCaptError
        /// </summary>
        DynCaptError = 101,
        
        /// <summary>
        /// DynCaptNotLicensed
        /// </summary>
        DynCaptNotLicensed = 103,
        
        /// <summary>
        /// DynCaptIntegrityKeyInvalid
        /// </summary>
        DynCaptIntegrityKeyInvalid = 102,
        
        /// <summary>
        /// DynCaptAbort
        /// </summary>
        DynCaptAbort = 200,
    }
    
    /// <summary>
    /// RBFlags
    /// </summary>
    [TypeIdentifierAttribute("B0452E4E-DB2A-472D-91EA-9F77C9885A39", "Florentis.RBFlags")]
    public enum RBFlags
    {
        
        /// <summary>
        /// RenderOutputBinary
        /// </summary>
        RenderOutputBinary = 2048,
        
        /// <summary>
        /// RenderOutputFilename
        /// </summary>
        RenderOutputFilename = 4096,
        
        /// <summary>
        /// RenderOutputPicture
        /// </summary>
        RenderOutputPicture = 2097152,
        
        /// <summary>
        /// RenderOutputBase64
        /// </summary>
        RenderOutputBase64 = 8192,
        
        /// <summary>
        /// RenderBackgroundTransparent
        /// </summary>
        RenderBackgroundTransparent = 65536,
        
        /// <summary>
        /// RenderColor1BPP
        /// </summary>
        RenderColor1BPP = 131072,
        
        /// <summary>
        /// RenderColor24BPP
        /// </summary>
        RenderColor24BPP = 262144,
        
        /// <summary>
        /// RenderColor32BPP
        /// </summary>
        RenderColor32BPP = 524288,
        
        /// <summary>
        /// RenderColorAntiAlias
        /// </summary>
        RenderColorAntiAlias = 1048576,
        
        /// <summary>
        /// RenderEncodeData
        /// </summary>
        RenderEncodeData = 4194304,
        
        /// <summary>
        /// RenderWatermark
        /// </summary>
        RenderWatermark = 8388608,
        
        /// <summary>
        /// RenderClipped
        /// </summary>
        RenderClipped = 16777216,
        
        /// <summary>
        /// RenderRelative
        /// </summary>
        RenderRelative = 33554432,
    }
    
    /// <summary>
    /// DisplayMode
    /// </summary>
    [TypeIdentifierAttribute("B0452E4E-DB2A-472D-91EA-9F77C9885A39", "Florentis.DisplayMode")]
    public enum DisplayMode
    {
        
        /// <summary>
        /// DspForceFit
        /// </summary>
        DspForceFit = 0,
        
        /// <summary>
        /// DspUseZoom
        /// </summary>
        DspUseZoom = 1,
        
        /// <summary>
        /// DspBestFit
        /// </summary>
        DspBestFit = 2,
    }
    
    /// <summary>
    /// ShowText
    /// </summary>
    [TypeIdentifierAttribute("B0452E4E-DB2A-472D-91EA-9F77C9885A39", "Florentis.ShowText")]
    public enum ShowText
    {
        
        /// <summary>
        /// TxtDontShow
        /// </summary>
        TxtDontShow = 0,
        
        /// <summary>
        /// TxtShowLeft
        /// </summary>
        TxtShowLeft = 1,
        
        /// <summary>
        /// TxtShowCenter
        /// </summary>
        TxtShowCenter = 2,
        
        /// <summary>
        /// TxtShowRight
        /// </summary>
        TxtShowRight = 4,
    }
    
    
    /// <summary>
    /// Base interfaces of the COM types below; nothing here calls their members.
    /// </summary>
    public interface IDynamicCapture2 {
    }
    
    public interface ISigCtl2 {
    }
    
    /// <summary>
    /// IDynamicCapture3 Interface
    /// </summary>
    [GuidAttribute("048EF18C-9066-4516-BCCA-C7057B73BEDE")]
    [ComImportAttribute()]
    [TypeIdentifierAttribute()]
    public interface IDynamicCapture3 : IDynamicCapture2 {
        
        /// <summary>
        /// Capture Method
        /// </summary>
        /// <param name="SigCtl">[in]SigCtl Parameter</param>
        /// <param name="Who">[in]Who Parameter</param>
        /// <param name="Why">[in]Why Parameter</param>
        /// <param name="What">[in]What Parameter</param>
        /// <param name="Key">[in]Key Parameter</param>
        [DispIdAttribute(1)]
        DynamicCaptureResult Capture([InAttribute()] [MarshalAsAttribute(UnmanagedType.Interface)] ISigCtl2 SigCtl, [InAttribute()] [OptionalAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object Who, [InAttribute()] [OptionalAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object Why, [InAttribute()] [OptionalAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object What, [InAttribute()] [OptionalAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object Key);
    }
}
namespace wgssSTU {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// encodingMode
    /// </summary>
    [TypeIdentifierAttribute("20007867-2524-410F-A904-CF6A6A976D89", "wgssSTU.encodingMode")]
    public enum encodingMode
    {
        
        /// <summary>
        /// EncodingMode_1bit_Zlib
        /// </summary>
        EncodingMode_1bit_Zlib = 1,
        
        /// <summary>
        /// EncodingMode_1bit
        /// </summary>
        EncodingMode_1bit = 0,
        
        /// <summary>
        /// EncodingMode_1bit_Bulk
        /// </summary>
        EncodingMode_1bit_Bulk = 16,
        
        /// <summary>
        /// EncodingMode_16bit
        /// </summary>
        EncodingMode_16bit = 2,
        
        /// <summary>
        /// EncodingMode_16bit_Bulk
        /// </summary>
        EncodingMode_16bit_Bulk = 18,
        
        /// <summary>
        /// EncodingMode_24bit
        /// </summary>
        EncodingMode_24bit = 4,
        
        /// <summary>
        /// EncodingMode_24bit_Bulk
        /// </summary>
        EncodingMode_24bit_Bulk = 20,
        
        /// <summary>
        /// EncodingMode_Raw
        /// </summary>
        EncodingMode_Raw = 0,
        
        /// <summary>
        /// EncodingMode_Zlib
        /// </summary>
        EncodingMode_Zlib = 1,
        
        /// <summary>
        /// EncodingMode_16bit_565
        /// </summary>
        EncodingMode_16bit_565 = 2,
        
        /// <summary>
        /// EncodingMode_Bulk
        /// </summary>
        EncodingMode_Bulk = 16,
    }
    
    /// <summary>
    /// encodingFlag
    /// </summary>
    [TypeIdentifierAttribute("20007867-2524-410F-A904-CF6A6A976D89", "wgssSTU.encodingFlag")]
    public enum encodingFlag
    {
        
        /// <summary>
        /// EncodingFlag_Zlib
        /// </summary>
        EncodingFlag_Zlib = 1,
        
        /// <summary>
        /// EncodingFlag_1bit
        /// </summary>
        EncodingFlag_1bit = 2,
        
        /// <summary>
        /// EncodingFlag_16bit
        /// </summary>
        EncodingFlag_16bit = 4,
        
        /// <summary>
        /// EncodingFlag_24bit
        /// </summary>
        EncodingFlag_24bit = 8,
    }
    
    /// <summary>
    /// Scale
    /// </summary>
    [TypeIdentifierAttribute("20007867-2524-410F-A904-CF6A6A976D89", "wgssSTU.Scale")]
    public enum Scale
    {
        
        /// <summary>
        /// Scale_Stretch
        /// </summary>
        Scale_Stretch = 0,
        
        /// <summary>
        /// Scale_Fit
        /// </summary>
        Scale_Fit = 1,
        
        /// <summary>
        /// Scale_Clip
        /// </summary>
        Scale_Clip = 2,
    }
    
    
    /// <summary>
    /// Base interface of IProtocolHelper5; nothing here calls its members.
    /// </summary>
    public interface IProtocolHelper4 {
    }
    
    /// <summary>
    /// IProtocolHelper5 Interface
    /// </summary>
    [GuidAttribute("200014AC-4DBF-40A9-9312-090B8A8EE289")]
    [ComImportAttribute()]
    [TypeIdentifierAttribute()]
    public interface IProtocolHelper5 : IProtocolHelper4 {
        
        /// <summary>
        /// simulateEncodingFlag Method
        /// </summary>
        /// <param name="idProduct">[in]idProduct Parameter</param>
        /// <param name="encodingFlag">[in]encodingFlag Parameter</param>
        [DispIdAttribute(6158)]
        byte simulateEncodingFlag([InAttribute()] ushort idProduct, [InAttribute()] byte encodingFlag = 0);
        
        /// <summary>
        /// resizeAndFlatten Method
        /// </summary>
        /// <param name="image">[in]image Parameter</param>
        /// <param name="offsetX">[in]offsetX Parameter</param>
        /// <param name="offsetY">[in]offsetY Parameter</param>
        /// <param name="bitmapWidth">[in]bitmapWidth Parameter</param>
        /// <param name="bitmapHeight">[in]bitmapHeight Parameter</param>
        /// <param name="screenWidth">[in]screenWidth Parameter</param>
        /// <param name="screenHeight">[in]screenHeight Parameter</param>
        /// <param name="encodingMode">[in]encodingMode Parameter</param>
        /// <param name="Scale">[in]Scale Parameter</param>
        /// <param name="backgroundColor">[in]backgroundColor Parameter</param>
        /// <param name="Clip">[in]Clip Parameter</param>
        [DispIdAttribute(6163)]
        [return: MarshalAsAttribute(UnmanagedType.SafeArray, SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_UI1)]
        System.Array resizeAndFlatten([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object image, [InAttribute()] uint offsetX, [InAttribute()] uint offsetY, [InAttribute()] uint bitmapWidth, [InAttribute()] uint bitmapHeight, [InAttribute()] ushort screenWidth, [InAttribute()] ushort screenHeight, [InAttribute()] byte encodingMode, [InAttribute()] Scale Scale, [InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object backgroundColor, [InAttribute()] byte Clip);
    }
    
    
    /// <summary>
    /// IInformation Interface
    /// </summary>
    [GuidAttribute("200021D5-E224-4C70-A8CB-A62E90183DA9")]
    [ComImportAttribute()]
    [TypeIdentifierAttribute()]
    public interface IInformation {
        
        /// <summary>
        /// modelName Property
        /// </summary>
        [DispIdAttribute(2817)]
        string modelName { 
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            [DispIdAttribute(2817)]
            get;
        }
    }
    
    
    /// <summary>
    /// ICapability Interface
    /// </summary>
    [GuidAttribute("200028BD-1A2E-4C77-BEBB-EBEF8989EFEA")]
    [ComImportAttribute()]
    [TypeIdentifierAttribute()]
    public interface ICapability {
        
        /// <summary>
        /// tabletMaxX Property
        /// </summary>
        [DispIdAttribute(3073)]
        ushort tabletMaxX { 
            [DispIdAttribute(3073)]
            get;
        }
        
        /// <summary>
        /// tabletMaxY Property
        /// </summary>
        [DispIdAttribute(3074)]
        ushort tabletMaxY { 
            [DispIdAttribute(3074)]
            get;
        }
        
        /// <summary>
        /// screenWidth Property
        /// </summary>
        [DispIdAttribute(3076)]
        ushort screenWidth { 
            [DispIdAttribute(3076)]
            get;
        }
        
        /// <summary>
        /// screenHeight Property
        /// </summary>
        [DispIdAttribute(3077)]
        ushort screenHeight { 
            [DispIdAttribute(3077)]
            get;
        }
    }
}
namespace Bririrex.KeFirma.WPFClient
{

    /// <summary>
    /// KeFirmaClientExecutionModes
    /// </summary>
    public enum KeFirmaClientExecutionModes
    {

        /// <summary>Standalone</summary>
        Standalone = 0,

        /// <summary>KeFirmaOrchestrator</summary>
        KeFirmaOrchestrator = 1,

        /// <summary>BririrexSignDocument</summary>
        BririrexSignDocument = 2,

        /// <summary>KeReception</summary>
        KeReception = 3,

        /// <summary>FromVirtualPrinter</summary>
        FromVirtualPrinter = 4,

        /// <summary>Batch</summary>
        Batch = 5,

        /// <summary>Cloud</summary>
        Cloud = 6,

        /// <summary>KeAziendaPrintBadge</summary>
        KeAziendaPrintBadge = 7,

        /// <summary>KeAziendaPrint</summary>
        KeAziendaPrint = 8,

        /// <summary>KeReceptionPrintBadge</summary>
        KeReceptionPrintBadge = 9,

        /// <summary>KeReceptionPrint</summary>
        KeReceptionPrint = 10,
    }
}
