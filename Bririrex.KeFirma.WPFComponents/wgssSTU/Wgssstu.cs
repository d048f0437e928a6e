#pragma warning disable 1591

namespace wgssSTU {
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System;
    
    
    /// <summary>
    /// All four limits are ushort, so each ranges from 0 to 65535.
    /// </summary>
    [ComImport(), Guid("200028BD-1A2E-4C77-BEBB-EBEF8989EFEA")]
    [TypeIdentifier()]
    public interface ICapability {
        [DispId(3073)]
        ushort tabletMaxX {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3073)]
            get;
        }

        [DispId(3074)]
        ushort tabletMaxY {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3074)]
            get;
        }

        [DispId(3076)]
        ushort screenWidth {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3076)]
            get;
        }

        [DispId(3077)]
        ushort screenHeight {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3077)]
            get;
        }
    }
    
    [Guid("20003BCE-8DD9-43AD-819B-F746171CA1EC")]
    [ComImport()]
    [TypeIdentifier()]
    public interface IPenData {
        [DispId(3330)]
        byte sw {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3330)]
            get;
        }
        
        [DispId(3332)]
        ushort x {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3332)]
            get;
        }
        
        [DispId(3333)]
        ushort y {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3333)]
            get;
        }
    }
    
    [Guid("20009A29-0C7E-44D5-9A06-960958F032FB")]
    [ComImport()]
    [TypeIdentifier()]
    public interface IPenDataTimeCountSequence : IPenData {
        /// <summary>
        /// Redeclared with new but the same DispId 3330 as IPenData.sw, so both members bind to one
        /// dispatch id.
        /// </summary>
        [DispId(3330)]
        new byte sw {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3330)]
            get;
        }
    }
    
    /// <summary>
    /// The scope GUID and this name together give the delegate its identity for type equivalence
    /// across assemblies.
    /// </summary>
    [TypeIdentifier("20007867-2524-410F-A904-CF6A6A976D89", "wgssSTU.ITabletEvents2_onGetReportExceptionEventHandler")]
    public delegate void ITabletEvents2_onGetReportExceptionEventHandler([In] [MarshalAs(UnmanagedType.Interface)] ITabletEventsException pException);
    
    [ComImport(), Guid("20005380-DA13-492A-A97F-EE5811B49B1C")]
    [TypeIdentifier()]
    public interface ITabletEventsException {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7425)]
        void getException();
    }
    
    [TypeIdentifier("20007867-2524-410F-A904-CF6A6A976D89", "wgssSTU.ITabletEvents2_onPenDataEventHandler")]
    public delegate void ITabletEvents2_onPenDataEventHandler([In] [MarshalAs(UnmanagedType.Interface)] IPenData pPenData);
    
    [TypeIdentifier("20007867-2524-410F-A904-CF6A6A976D89", "wgssSTU.ITabletEvents2_onPenDataTimeCountSequenceEventHand" +
        "ler")]
    public delegate void ITabletEvents2_onPenDataTimeCountSequenceEventHandler([In] [MarshalAs(UnmanagedType.Interface)] IPenDataTimeCountSequence pPenDataTimeCountSequence);
    
    /// <summary>
    /// Some names share a value: Raw and 1bit are 0, Zlib and 1bit_Zlib are 1, 16bit_565 and 16bit
    /// are 2, and Bulk and 1bit_Bulk are 16, so converting a value back to text may give either
    /// name.
    /// </summary>
    [TypeIdentifier("20007867-2524-410F-A904-CF6A6A976D89", "wgssSTU.encodingMode")]
    public enum encodingMode {
        
        EncodingMode_1bit = 0,
        
        EncodingMode_1bit_Zlib = 1,
        
        EncodingMode_16bit = 2,
        
        EncodingMode_24bit = 4,
        
        /// <summary>
        /// Each Bulk value is its base value plus 16: 16bit_Bulk is 2 + 16 = 18 and 24bit_Bulk is 4
        /// + 16 = 20.
        /// </summary>
        EncodingMode_1bit_Bulk = 16,
        
        EncodingMode_16bit_Bulk = 18,
        
        EncodingMode_24bit_Bulk = 20,
        
        EncodingMode_Raw = 0,
        
        EncodingMode_Zlib = 1,
        
        EncodingMode_Bulk = 16,
        
        EncodingMode_16bit_565 = 2,
    }
}
#pragma warning restore 1591
