/*
 * Creates licensed instances of two COM classes from an in-process server by going through the
 * class factory instead of a plain activation call. CreateCardObject and CreateSetupCardObject
 * follow the same order: CoGetClassObject requests IClassFactory2 for the class, any failing
 * HRESULT becomes an exception, CreateInstanceLic is called with the license key and asks for
 * IUnknown, and the result is cast to the wanted interface. The interface declarations, IIDs and
 * CLSCTX flags exist to support these calls.
 */
using System;
using System.Runtime.InteropServices;

namespace COMInterop
{
    class Utils
    {
        /// <summary>
        /// With InterfaceIsIUnknown the declaration order fixes the vtable slots, so members must
        /// stay in this order; PreserveSig returns the HRESULT as an int instead of throwing.
        /// </summary>
        [ComImport, Guid("00000001-0000-0000-C000-000000000046")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IClassFactory
        {
            [PreserveSig]
            int CreateInstance(
                [MarshalAs(UnmanagedType.Interface)] object pUnkOuter,
                [In] ref Guid riid,
                [MarshalAs(UnmanagedType.Interface)] out object ppvObject);

            void LockServer([In] int fLock);
        }


        /// <summary>
        /// In COM this interface extends IClassFactory, so CreateInstance and LockServer are
        /// repeated first to occupy the slots before the licensing methods.
        /// </summary>
        [ComImport, Guid("B196B28F-BAB4-101A-B69C-00AA00341D07")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IClassFactory2
        {
            [PreserveSig]
            int CreateInstance(
                [MarshalAs(UnmanagedType.Interface)] object pUnkOuter, 
                [In] ref Guid riid,
                [MarshalAs(UnmanagedType.Interface)] out object ppvObject);

            /// <summary>
            /// No PreserveSig here, so a failing HRESULT is raised as an exception by the interop
            /// layer.
            /// </summary>
            void LockServer([In] int fLock);

            [PreserveSig]
            int GetLicInfo(
                [In] IntPtr licInfo);

            [PreserveSig]
            int RequestLicKey(
                [In] uint dwReserved,
                [Out] out string pbstrKey);

            [PreserveSig]
            int CreateInstanceLic(
                [MarshalAs(UnmanagedType.Interface)] object pUnkOuter,
                [MarshalAs(UnmanagedType.Interface)] object pUnkReserved,
                [In] ref Guid riid,
                [MarshalAs(UnmanagedType.BStr)] string bstrKey,
                [MarshalAs(UnmanagedType.Interface)] out object ppvObject);
        }


        public static readonly Guid IID_IUnknown      = new Guid("00000000-0000-0000-C000-000000000046");
        public static readonly Guid IID_IClassFactory = new Guid("00000001-0000-0000-C000-000000000046");
        public static readonly Guid IID_IClassFactory2 = new Guid("B196B28F-BAB4-101A-B69C-00AA00341D07");

        private static readonly Guid CLSID_CNHV2Card      = new Guid("A741F100-1248-46A7-A8A2-DE069B612356");
        private static readonly Guid CLSID_CNHV2SetupCard = new Guid("7EE9FCE2-97C9-404C-9E56-3C24C309AD33");

        public enum CLSCTX
        {
            INPROC_SERVER           = 0x00001,
            INPROC_HANDLER          = 0x00002,
            LOCAL_SERVER            = 0x00004,
            INPROC_SERVER16         = 0x00008,
            REMOTE_SERVER           = 0x00010,
            INPROC_HANDLER16        = 0x00020,
            RESERVED1               = 0x00040,
            RESERVED2               = 0x00080,
            RESERVED3               = 0x00100,
            RESERVED4               = 0x00200,
            NO_CODE_DOWNLOAD        = 0x00400,
            RESERVED5               = 0x00800,
            NO_CUSTOM_MARSHAL       = 0x01000,
            ENABLE_CODE_DOWNLOAD    = 0x02000,
            NO_FAILURE_LOG          = 0x04000,
            DISABLE_AAA             = 0x08000,
            ENABLE_AAA              = 0x10000,
            FROM_DEFAULT_CONTEXT    = 0x20000,
            ACTIVATE_32_BIT_SERVER  = 0x40000,
            ACTIVATE_64_BIT_SERVER  = 0x80000
        }


        /// <summary>
        /// A failure comes back as the returned HRESULT, not as an exception, so callers must check
        /// it.
        /// </summary>
        [DllImport("ole32.dll", CharSet=CharSet.Unicode, ExactSpelling=true)]
        public static extern int CoGetClassObject(
            ref Guid rclsid,
            CLSCTX dwClsContext,
            IntPtr pServerInfo,
            ref Guid riid,
            [MarshalAs(UnmanagedType.Interface)] out object ppv);


        public static CNHVoyager2.ICNHV2Card CreateCardObject() 
        { 
            Guid clsid = CLSID_CNHV2Card; 
            String bstrKey = "<CNHV2_LICENSE_KEY>"; 
            object factObjRaw;
            // The static readonly GUIDs are copied to locals because a readonly field cannot be
            // passed by ref.
            Guid IID_IClassFactory2 = Utils.IID_IClassFactory2;

            int hr = CoGetClassObject(ref clsid, CLSCTX.INPROC_SERVER, IntPtr.Zero, ref IID_IClassFactory2, out factObjRaw);
            Marshal.ThrowExceptionForHR(hr);

            object result = null;
            Guid IID_IUnknown = Utils.IID_IUnknown;

            // This cast performs a QueryInterface and throws InvalidCastException if the factory
            // lacks IClassFactory2.
            Utils.IClassFactory2 factObj = (Utils.IClassFactory2)factObjRaw;

            // No aggregating outer object and no reserved pointer; the key is marshalled as a
            // BSTR, and IUnknown is requested so the specific interface comes from the cast below.
            hr = factObj.CreateInstanceLic(null, null, ref IID_IUnknown, bstrKey, out result);
            Marshal.ThrowExceptionForHR(hr);
            
            // The cast queries the object for ICNHV2Card and throws InvalidCastException if it is
            // missing.
            return (CNHVoyager2.ICNHV2Card)result;
        }



        /// <summary>
        /// Same sequence as CreateCardObject, but with the setup-card class ID and an
        /// ICNHV2SetupCard result.
        /// </summary>
        public static CNHVoyager2.ICNHV2SetupCard CreateSetupCardObject() 
        { 
            Guid clsid = CLSID_CNHV2SetupCard; 
            String bstrKey = "<CNHV2_LICENSE_KEY>";
            object factObjRaw;
            Guid IID_IClassFactory2 = Utils.IID_IClassFactory2;

            int hr = CoGetClassObject(ref clsid, CLSCTX.INPROC_SERVER, IntPtr.Zero, ref IID_IClassFactory2, out factObjRaw);
            Marshal.ThrowExceptionForHR(hr);

            object result = null;
            Guid IID_IUnknown = Utils.IID_IUnknown;

            Utils.IClassFactory2 factObj = (Utils.IClassFactory2)factObjRaw;

            hr = factObj.CreateInstanceLic(null, null, ref IID_IUnknown, bstrKey, out result) ;
            Marshal.ThrowExceptionForHR(hr);
            
            return (CNHVoyager2.ICNHV2SetupCard)result;
        }


    }
}
