/*
 * Places an RGBA and a YUVA buffer description both at offset zero, so the two fields share memory
 * and only one holds meaningful data at a time.
 */
namespace WebP.Extern
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Explicit)]
    public struct Anonymous_690ed5ec_4c3d_40c6_9bd0_0747b5a28b54
    {
        [FieldOffset(0)]
        public WebP.Extern.WebPRGBABuffer RGBA;
        [FieldOffset(0)]
        public WebP.Extern.WebPYUVABuffer YUVA;
    }
}
