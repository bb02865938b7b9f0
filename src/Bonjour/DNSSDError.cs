namespace Bonjour
{
   using System;
   using System.Runtime.InteropServices;

   [Guid("3B0059E7-5297-4301-9AAB-1522F31EC8A7")]
   public enum DNSSDError
   {
      /// <comment>No error</comment>
       kDNSSDError_NoError = 0,

      /// <comment>Unexpected error condition</comment>
       kDNSSDError_Unknown = -65537,

      /// <comment>No such domain, name, or record</comment>
       kDNSSDError_NoSuchName = -65538,

      /// <comment>Memory allocation failure</comment>
       kDNSSDError_NoMemory = -65539,

      /// <comment>Bad parameter</comment>
       kDNSSDError_BadParam = -65540,

      /// <comment>Bad DNSServiceRef</comment>
       kDNSSDError_BadReference = -65541,

      /// <comment>Bad DNSServiceRef state</comment>
       kDNSSDError_BadState = -65542,

      /// <comment>Unexpected flag value</comment>
       kDNSSDError_BadFlags = -65543,

      /// <comment>Not supported</comment>
       kDNSSDError_Unsupported = -65544,

      /// <comment>Not initialized</comment>
       kDNSSDError_NotInitialized = -65545,

      /// <comment>Name already registered and in use</comment>
       kDNSSDError_AlreadyRegistered = -65547,

      /// <comment>Name conflict</comment>
       kDNSSDError_NameConflict = -65548,

      /// <comment>Invalid</comment>
       kDNSSDError_Invalid = -65549,

      /// <comment>Firewall</comment>
       kDNSSDError_Firewall = -65550,

      /// <comment>Client library incompatable with daemon</comment>
       kDNSSDError_Incompatible = -65551,

      /// <comment>Bad interface index</comment>
       kDNSSDError_BadInterfaceIndex = -65552,

      /// <comment>Refused</comment>
       kDNSSDError_Refused = -65553,

      /// <comment>No such record</comment>
       kDNSSDError_NoSuchRecord = -65554,

      /// <comment>No authoritative answer</comment>
       kDNSSDError_NoAuth = -65555,

      /// <comment>No such key</comment>
       kDNSSDError_NoSuchKey = -65556,

      /// <comment>NAT Traversal error</comment>
       kDNSSDError_NATTraversal = -65557,

      /// <comment>Double NAT</comment>
       kDNSSDError_DoubleNAT = -65558,

      /// <comment>Timeout</comment>
       kDNSSDError_BadTime = -65559,

      /// <comment>TSIG error</comment>
       kDNSSDError_BadSig = -65560,

      /// <comment>Key failure</comment>
       kDNSSDError_BadKey = -65561,

      /// <comment>Transient error occurred, e.g. mDNS peer stopped responding</comment>
       kDNSSDError_Transient = -65562,

      /// <comment>DNSServiceRef not yet initialized, but operation requires an initialized object</comment>
       kDNSSDError_ServiceNotRunning = -65563,

      /// <comment>NAT gateway does not support NAT-PMP or UPnP-IGD</comment>
       kDNSSDError_NATPortMappingUnsupported = -65564,

      /// <comment>NAT porttmapping disabled on NAT</comment>
       kDNSSDError_NATPortMappingDisabled = -65565,

      kDNSSDError_NoRouter = -65566,

      kDNSSDError_PollingMode = -65567,
   }
}
