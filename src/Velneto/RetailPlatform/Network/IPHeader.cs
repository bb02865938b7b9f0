using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.Network
{

	/// <summary>
	/// The IP Datagram Header info
	/// </summary>
	public class IPHeader
	{
		public struct IP_HEADER
		{
			public 
			byte VersionIHL;		// Interface Version
			public
			byte TOS;				// Type of Service
			public
			UInt16 TotalLength;		// Byte size of datagram
			public 
			UInt16 Identification;	// Value to aid in assembling fragment datagrams
			public
			UInt16 FlagsFragmentOffset;	// Flags to control fragmentaiton and fragment offset value
			public 
			byte TTL;					// Time to Live: specified in seconds
			public 
			byte Protocol;				// Protocol used in data portion of datagram
			public 
			UInt16 Checksum;			// 16 bits representing the checksum of the header
			public 
			UInt32 SourceIPAddress;		// 32 bit source address
			public
			UInt32 DestinationIPAddress;// 32 bit destination address
		}

		public IP_HEADER Header;

		/// <summary>
		/// Creates an IP header from the bytes of an IP packet.
		/// </summary>
		/// <param name="buf">byte array of IP packet</param>
		public IPHeader(byte[] buf) 
		{
			if (buf.Length < Marshal.SizeOf(Header))
				return;
			Header = new IP_HEADER();

			int offset = 0;
			Header.VersionIHL = buf[offset++];
			Header.TOS = buf[offset++];
			Header.TotalLength = BitConverter.ToUInt16(buf,offset);
			offset += 2;
			Header.Identification = BitConverter.ToUInt16(buf,offset);
			offset += 2;
			Header.FlagsFragmentOffset = BitConverter.ToUInt16(buf,offset);
			offset += 2;
			Header.TTL = buf[offset++];
			Header.Protocol = buf[offset++];
			Header.Checksum = BitConverter.ToUInt16(buf,offset);
			offset += 2;
			Header.SourceIPAddress = BitConverter.ToUInt32(buf,offset);
			offset += 4;
			Header.DestinationIPAddress = BitConverter.ToUInt32(buf,offset);
			offset += 4;
		}

		/// <summary>
		/// Creates an IP header with the specified values for transmitting custom UDP packets.
		/// </summary>
		/// <param name="vihl">byte representing 4 bit version and 4 bit IHL</param>
		/// <param name="tos">byte representing type of service</param>
		/// <param name="totlen">Int16 representing total length</param>
		/// <param name="id">Int16 identification</param>
		/// <param name="flagoff">Int16 flags fragment offset</param>
		/// <param name="ttl">TTL byte</param>
		/// <param name="protocol">Protocol byte</param>
		/// <param name="checksum">Checksum byte</param>
		/// <param name="sourceIP">UInt32 source IP address</param>
		/// <param name="destIP">UInt32 destination IP address</param>
		public IPHeader(byte vihl, byte tos, Int16 totlen, Int16 id, 
			Int16 flagoff, byte ttl, byte protocol, UInt16 checksum, 
			UInt32 sourceIP, UInt32 destIP)
		{
			Header = new IP_HEADER();
			Header.VersionIHL = vihl;
			Header.TOS = tos;
			Header.TotalLength = (UInt16)totlen;
			Header.Identification = (UInt16)id;
			Header.FlagsFragmentOffset = (UInt16)flagoff;
			Header.TTL = ttl;
			Header.Protocol = protocol;
			Header.Checksum = checksum;
			Header.SourceIPAddress = sourceIP ;
			Header.DestinationIPAddress = destIP;
		}

		/// <summary>
		/// Creates an IP header with the specified values for transmitting custom UDP packets.
		/// </summary>
		public IPHeader() : this(0x45,0,0,0,0,0xFF,0x11,0,0,0)
		{
			// this is for udp 0x11
		}

		public void UpdateChecksum(UInt16[] payload)
		{
			UInt16[] hdr;
			Int32 cksum = 0;
			Int32 i = 0;
			Int32 count = 0;

			Header.Checksum = 0;
			hdr = this.ToUInt16Array();
			if (null == hdr)
				throw new Exception("Unable to create UInt16 array.  Please check packet properties.");
			
			count = hdr.Length;
			while (count > 0)
			{
				UInt16 val = hdr[i];
				cksum += Convert.ToInt32(val);
				i++;
				count--;
			}

			count = 0;	// the IP header checksum covers only the header
			i = 0;
			while (count > 0)
			{
				UInt16 val = payload[i];
				cksum += Convert.ToInt32(val);
				i++;
				count--;
			}
		
			cksum = (cksum >> 16) + (cksum & 0xffff); /* Wrap around bits */
			cksum += (cksum >> 16);
		
			Header.Checksum = (UInt16)(~cksum);
		}

		/// <summary>
		/// Converts the IP header to UInt16 array
		/// </summary>
		/// <returns>UInt16 array of the IP header</returns>
		public UInt16[] ToUInt16Array()
		{
			byte[] buff = this.ToByteArray();
			if (null == buff)
				return null;

			int arrayLen = buff.Length / 2;
			UInt16[] delme = new UInt16[arrayLen];
			int offset = 0;
			for (int i = 0; i < arrayLen; ++i)
			{
				delme[i] = BitConverter.ToUInt16(buff, offset);
				offset += 2;
			}

			return delme;
		}

		/// <summary>
		/// Converts the IP header to a byte array.
		/// </summary>
		/// <returns>a byte array representing the IP Header</returns>
		public byte[] ToByteArray()
		{
			int rawsize = Marshal.SizeOf(Header);
			byte[] rawdatas = new byte[rawsize];
			IntPtr buffer = Marshal.AllocHGlobal(rawsize);
			Marshal.StructureToPtr(this.Header,buffer,true);
			Marshal.Copy(buffer,rawdatas,0,rawsize);
			Marshal.FreeHGlobal(buffer);

			return rawdatas;
		}
	}
}
