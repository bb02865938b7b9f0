/*
 * Pings a host, given by name or by address, and turns the platform's IPStatus into a
 * PingResponseType. Both PingHost overloads return a Failure with a round trip of 0 for a null or
 * empty target, and also when the ping throws; the exception is only logged. Send reads the
 * timeout from configuration on each call. Every response goes through Answer, which keeps
 * IsConnection in step with the last result.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.KioskPing
{
	/// <summary>The result of pinging a host (Success has its older names too).</summary>
	public enum PingResponseType
	{
		Success = 0,
		/// <summary>
		/// These aliases hold the same value as Success, so a comparison with any of them matches a
		/// successful ping.
		/// </summary>
		ESuccess = Success,
		SUCCESS = Success,
		IcmpSuccess = Success,
		/// <summary>
		/// The values after the aliases go on from 1: ADMINISTRATOR_BLOCKED is 1, TimedOut 2,
		/// Unreachable 3 and Failure 4.
		/// </summary>
		ADMINISTRATOR_BLOCKED,
		TimedOut,
		Unreachable,
		Failure
	}

	/// <summary>What a ping answered: its result and the round trip in milliseconds.</summary>
	public class PingResponse
	{
		public PingResponse(PingResponseType result, long roundTripTime)
		{
			PingResult = result;
			RoundTripTime = roundTripTime;
		}

		public PingResponseType PingResult { get; private set; }
		public long RoundTripTime { get; private set; }
	}

	/// <summary>
	/// Pings another kiosk, printer or host by name or address to tell whether it can be reached
	/// (timeout: KioskPing\Settings TimeoutMs, default 1000).
	/// </summary>
	public class KioskPing
	{
		private static LoggingHelper _log = new LoggingHelper("KioskPing");

		/// <summary>Whether the last ping was answered.</summary>
		public bool IsConnection { get; private set; }

		public PingResponse PingHost(string host)
		{
			if (string.IsNullOrEmpty(host))
				return Answer(new PingResponse(PingResponseType.Failure, 0));
			try
			{
				return Send(host, null);
			}
			catch (Exception e)
			{
				_log.LogWarn("Ping {0} failed: {1}", host, e.Message);
				return Answer(new PingResponse(PingResponseType.Failure, 0));
			}
		}

		public PingResponse PingHost(IPAddress address)
		{
			if (address == null)
				return Answer(new PingResponse(PingResponseType.Failure, 0));
			try
			{
				return Send(null, address);
			}
			catch (Exception e)
			{
				_log.LogWarn("Ping {0} failed: {1}", address, e.Message);
				return Answer(new PingResponse(PingResponseType.Failure, 0));
			}
		}

		private PingResponse Send(string host, IPAddress address)
		{
			// The timeout is read on every ping, so a changed setting applies to the next call;
			// 1000 ms is used when it is not configured.
			int timeout = Cfg.GetInt(@"KioskPing\Settings", "TimeoutMs", 1000);
			using (Ping ping = new Ping())
			{
				// A non-null address is used before the host name.
				PingReply reply = address != null ? ping.Send(address, timeout) : ping.Send(host, timeout);
				return Answer(new PingResponse(ToResponseType(reply.Status), reply.RoundtripTime));
			}
		}

		private PingResponse Answer(PingResponse response)
		{
			// Only Success counts as a connection; a timeout, an unreachable host or a failure
			// sets it to false.
			IsConnection = response.PingResult == PingResponseType.Success;
			return response;
		}

		private static PingResponseType ToResponseType(IPStatus status)
		{
			switch (status)
			{
				case IPStatus.Success:
					return PingResponseType.Success;
				case IPStatus.DestinationProhibited:
					return PingResponseType.ADMINISTRATOR_BLOCKED;
				case IPStatus.TimedOut:
					return PingResponseType.TimedOut;
				case IPStatus.DestinationHostUnreachable:
				case IPStatus.DestinationNetworkUnreachable:
				case IPStatus.DestinationUnreachable:
					return PingResponseType.Unreachable;
				// Any other status, such as an expired TTL, is reported as a plain Failure.
				default:
					return PingResponseType.Failure;
			}
		}
	}
}
