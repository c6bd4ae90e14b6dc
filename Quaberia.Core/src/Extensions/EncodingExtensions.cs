/*
 * Maps the program's EncodingType values to a new .NET Encoding instance on each call.
 */
using System.Text;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Extensions {
    public static class EncodingExtensions {
        public static Encoding GetEncoding(this EncodingType quaberiaEncoding) {
            Encoding encoding;
            switch (quaberiaEncoding) {
                case EncodingType.ASCII:
                    encoding = new ASCIIEncoding();
                    break;
                case EncodingType.Unicode:
                    // Parameterless UnicodeEncoding is UTF-16 little-endian and writes a byte
                    // order mark.
                    encoding = new UnicodeEncoding();
                    break;
                case EncodingType.UTF7:
                    encoding = new UTF7Encoding();
                    break;
                case EncodingType.UTF8:
                default:
                    // Parameterless UTF8Encoding writes no byte order mark. UTF8 and any unlisted
                    // value end up here.
                    encoding = new UTF8Encoding();
                    break;
            }
            return encoding;
        }
    }
}
