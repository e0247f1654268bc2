// Part of the DirectShow stand-in (see Types.cs). SELRABEX.raldaZo releases every DirectShow object it holds with
// Marshal.ReleaseComObject, which Mono refuses for objects that are not COM objects, and the stand-in's objects are
// plain managed ones. This class shadows System.Runtime.InteropServices.Marshal inside namespace SELRABEX.raldaZo:
// releasing a stand-in object does what letting go of the last COM reference does (a released filter graph stops);
// everything else is passed to the real Marshal.
using System;
using RealMarshal = System.Runtime.InteropServices.Marshal;

namespace SELRABEX.raldaZo
{
    public static class Marshal
    {
        public static int ReleaseComObject(object o)
        {
            if (RealMarshal.IsComObject(o)) return RealMarshal.ReleaseComObject(o);
            DirectShowLib.FilterGraph g = o as DirectShowLib.FilterGraph;
            if (g != null) g.Release();
            return 0;
        }
        public static object PtrToStructure(IntPtr p, Type t) { return RealMarshal.PtrToStructure(p, t); }
        public static void FreeCoTaskMem(IntPtr p) { RealMarshal.FreeCoTaskMem(p); }
        public static IntPtr AllocHGlobal(int n) { return RealMarshal.AllocHGlobal(n); }
        public static void FreeHGlobal(IntPtr p) { RealMarshal.FreeHGlobal(p); }
        public static byte ReadByte(IntPtr p, int ofs) { return RealMarshal.ReadByte(p, ofs); }
        public static void WriteByte(IntPtr p, int ofs, byte b) { RealMarshal.WriteByte(p, ofs, b); }
        public static void Copy(IntPtr source, byte[] destination, int start, int length) { RealMarshal.Copy(source, destination, start, length); }
        public static int SizeOf(Type t) { return RealMarshal.SizeOf(t); }
        public static int SizeOf(object o) { return RealMarshal.SizeOf(o); }
    }
}
