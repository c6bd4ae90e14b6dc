/*
 * Classifies dotted-decimal IPv4 strings. IsPrivateIpAddress parses the text into four integers
 * with GetIpAddressParts and tests them against the three private blocks starting 10, 172.16 to
 * 172.31, and 192.168. Text that cannot be parsed counts as not private.
 */
using Lorletor.Extensions;

namespace Lorletor.Net
{
    public static class IpAddressUtil
    {
        public static bool IsLocalhostIpAddress(string ipAddress)
        {
            // This is an exact string match, so other loopback addresses or padded text return
            // false.
            return ipAddress == "127.0.0.1";
        }

        /// <summary>
        /// Defined by IETF RFC 1918.
        /// </summary>
        public static bool IsPrivateIpAddress(string ipAddress)
        {
            var numbers = GetIpAddressParts(ipAddress);
            if (numbers == null)
                return false;
            return Is24BitBlockPrivateAddress(numbers) || Is20BitBlockPrivateAddress(numbers) || Is16BitBlockPrivateAddress(numbers);
        }

        public static int[] GetIpAddressParts(string ipAddress)
        {
            var ipAddressParts = ipAddress.Split('.');
            // Anything without exactly four dot-separated parts, such as an IPv6 address, yields
            // null.
            if(ipAddressParts.Length != 4) return null;
            var numbers = new int[4];
            for(var i = 0; i < 4; i++)
            {
                // int.TryParse does not limit values to 0 through 255, so the block checks bound
                // each part themselves.
                if (!int.TryParse(ipAddressParts[i], out numbers[i]))
                    return null;
            }
            return numbers;
        }

        private static bool Is24BitBlockPrivateAddress(int[] numbers)
        {
            return (numbers[0] == 10 && numbers[1].IsWithin(0, 255) && numbers[2].IsWithin(0, 255) && numbers[3].IsWithin(0, 255));
        }

        private static bool Is20BitBlockPrivateAddress(int[] numbers)
        {
            // Only the second part narrows this block: it must fall within 16 to 31.
            return (numbers[0] == 172 && numbers[1].IsWithin(16, 31) && numbers[2].IsWithin(0, 255) && numbers[3].IsWithin(0, 255));
        }

        private static bool Is16BitBlockPrivateAddress(int[] numbers)
        {
            return (numbers[0] == 192 && numbers[1] == 168 && numbers[2].IsWithin(0, 255) && numbers[3].IsWithin(0, 255));
        }
    }
}
