/*
 * Formats the native WebP decoder and encoder versions as major.minor.patch strings.
 */
using UnityEngine;

namespace WebP {
    public class Info {
        public static string GetDecoderVersion() {
            // Each part is one byte of the packed value: 66051 (0x010203) gives patch 3, minor 258
            // % 256 = 2 and major 1, so "1.2.3".
            uint version = (uint)Extern.NativeBindings.WebPGetDecoderVersion();
            uint patch = version % 256;
            uint minor = (version >> 8) % 256;
            uint major = (version >> 16) % 256;
            return major + "." + minor + "." + patch;
        }
        
        public static string GetEncoderVersion() {
            uint version = (uint)Extern.NativeBindings.WebPGetEncoderVersion();
            uint patch = version % 256;
            uint minor = (version >> 8) % 256;
            uint major = (version >> 16) % 256;
            return major + "." + minor + "." + patch;
        }
    }
}
