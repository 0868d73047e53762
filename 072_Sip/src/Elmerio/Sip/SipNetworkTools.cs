/*
 * Finds network details for SIP use: the local address to use toward a destination, the hardware
 * address of the adapter holding a given local IP, and the domain names packed into DHCP option
 * data. A string destination is turned into an IPAddress, by parsing or by DNS, and passed to the
 * IPAddress overload of GetLocalIPAddress. The hardware-address lookup scans every adapter and
 * logs each match through TraceHelper. The DHCP parser rewrites its input buffer in place while it
 * reads.
 */
namespace Elmerio.Sip
{
    using m5t;
    using System.Collections.Generic;
    using System.Management;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Windows;

    public partial class SipNetworkTools
    {
        /// <summary>
        /// A literal IP is used as is; any other text is resolved through DNS. alternativeAddress
        /// is passed on by reference to the IPAddress overload.
        /// </summary>
        public static IPAddress GetLocalIPAddress(string destinationAddress, ref IPAddress alternativeAddress)
        {
            IPAddress address = null;
            address = null;
            if (!IPAddress.TryParse(destinationAddress, out address))
            {
                IPHostEntry iPHostEntry = Dns.GetHostEntry(destinationAddress);
                // Only the first resolved address is used, in the order DNS returned them.
                address = iPHostEntry.AddressList[0];
            }
            IPAddress localIPAddress = GetLocalIPAddress(address, ref alternativeAddress);
            return localIPAddress;
        }

        /// <summary>
        /// Returns null if no adapter has the address. The loop does not stop at a match, so if
        /// several adapters match, the last one wins.
        /// </summary>
        public static PhysicalAddress GetPhysicalAddress(string localIpAddress)
        {
            PhysicalAddress address = null;
            NetworkInterface[] allNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            for (int num = 0; num < allNetworkInterfaces.Length; num++)
            {
                NetworkInterface interface3 = allNetworkInterfaces[num];
                IPInterfaceProperties iP = interface3.GetIPProperties();
                if (iP == null)
                {
                    continue;
                }
                UnicastIPAddressInformationCollection unicastAddresses = iP.UnicastAddresses;
                if (unicastAddresses == null)
                {
                    continue;
                }
                using (IEnumerator<UnicastIPAddressInformation> enumerator = unicastAddresses.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        UnicastIPAddressInformation current = enumerator.Current;
                        // This is a text match, so localIpAddress must be written exactly as
                        // IPAddress.ToString writes it.
                        if (string.Compare(current.Address.ToString(), localIpAddress) == 0)
                        {
                            address = interface3.GetPhysicalAddress();
                            object[] objArray2 = new object[] { address.ToString() };
                            TraceHelper.Trace(null, "Found physical address '{0}'", objArray2);
                        }
                    }
                }
            }
            return address;
        }

        /// <summary>
        /// Reads length-prefixed labels, for example bytes 3 'a' 'b' 'c' 3 'c' 'o' 'm' 0. At offset
        /// 4 the length byte follows 'c', so it becomes '.'. The zero at offset 8 ends the name,
        /// and "abc.com" is read as a null-terminated string. Returns null rather than an empty
        /// list.
        /// </summary>
        private static unsafe List<string> ParseDHCPOptionDomains(sbyte* pData, int iSize)
        {
            List<string> items = new List<string>();
            sbyte* numPtr = pData;
            int num = 0;
            int length = 0;
            string str = null;
            string str2 = null;
            while (num < iSize)
            {
                if (pData[num] != 0)
                {
                    // The byte cast makes length bytes from 0x80 upward count as 128 to 255, not
                    // as negative.
                    length = (byte)pData[num];
                    // A length byte after a non-zero byte continues the current name and becomes
                    // its dot. One at the start, or after a zero, begins a new name.
                    if ((num > 0) && (pData[num - 1] != 0))
                    {
                        pData[num] = 0x2e;
                    }
                    else
                    {
                        numPtr = pData + (num + 1);
                    }
                    num += length + 1;
                }
                else
                {
                    // A zero at offset 0 yields no name.
                    if (num != 0)
                    {
                        str = new string(numPtr);
                        items.Add(str);
                    }
                    numPtr = pData + (num + 1);
                    num++;
                }
            }
            // A buffer with no final zero leaves its last name unterminated. That name is read
            // with a count kept inside the buffer.
            if ((iSize > 0) && (pData[iSize - 1] != 0))
            {
                int count = 0;
                while (((numPtr + count) < (pData + iSize)) && (numPtr[count] != 0))
                {
                    count++;
                }
                str2 = new string(numPtr, 0, count);
                items.Add(str2);
            }
            return (items.Count > 0) ? items : null;
        }
    }
}
