// Stand-in for the WebP plug-in's texture loader and native bindings, working on Debian's
// libwebp (libwebp.so.7) through DllImport: the versions come from the library and a WebP image is
// decoded into a texture's pixels.
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace WebP.Extern
{
    /// <summary>
    /// CreateTexture2DFromWebP checks the header with WebPGetInfo, decodes to RGBA in native
    /// memory, copies and frees that memory, then writes the pixels into a new texture bottom row
    /// first; a null input or failed step gives a null texture and InvalidHeader or DecodingError.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct WebPRGBABuffer
    {
        public IntPtr rgba;
        public int stride;
        public UIntPtr size;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct WebPYUVABuffer
    {
        public IntPtr y, u, v, a;
        public int y_stride, u_stride, v_stride, a_stride;
        public UIntPtr y_size, u_size, v_size, a_size;
    }

    public static class NativeBindings
    {
        const string Library = "libwebp.so.7";
        [DllImport(Library)] public static extern int WebPGetDecoderVersion();
        [DllImport(Library)] public static extern int WebPGetEncoderVersion();
        [DllImport(Library)] public static extern int WebPGetInfo(byte[] data, UIntPtr size, out int width, out int height);
        [DllImport(Library)] public static extern IntPtr WebPDecodeRGBA(byte[] data, UIntPtr size, out int width, out int height);
        [DllImport(Library)] public static extern void WebPFree(IntPtr ptr);
    }
}

namespace WebP
{
    public static class Texture2DExt
    {
        public static Texture2D CreateTexture2DFromWebP(this byte[] lData, bool lMipmaps, bool lLinear, out Error lError)
        {
            lError = Error.Success;
            if (lData == null || Extern.NativeBindings.WebPGetInfo(lData, (UIntPtr)lData.Length, out int w, out int h) == 0)
            {
                lError = Error.InvalidHeader;
                return null;
            }
            IntPtr rgba = Extern.NativeBindings.WebPDecodeRGBA(lData, (UIntPtr)lData.Length, out w, out h);
            if (rgba == IntPtr.Zero)
            {
                lError = Error.DecodingError;
                return null;
            }
            var bytes = new byte[w * h * 4];
            Marshal.Copy(rgba, bytes, 0, bytes.Length);
            Extern.NativeBindings.WebPFree(rgba);
            var texture = new Texture2D(w, h);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    int i = ((h - 1 - y) * w + x) * 4;
                    texture.SetPixel(x, y, new Color32(bytes[i], bytes[i + 1], bytes[i + 2], bytes[i + 3]));
                }
            texture.Apply();
            return texture;
        }
    }
}
