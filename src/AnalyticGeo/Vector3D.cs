/*
 * Holds three float components, X, Y and Z, kept in declaration order for native interop.
 */
using System.Runtime.InteropServices;
namespace AnalyticGeo
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct Vector3D
    {
        public float X;
        public float Y;
        public float Z;
    }
}
