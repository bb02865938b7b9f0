namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	public enum EIAError
	{
		FATAL, FAILED_TO_CONNECT, FAILED_DURING_UPLOAD, AGENT_SPECIFIC,
		DEVICE_HARDWARE_ID_NOT_SET, COUNTRY_CODE_NOT_SET, DEVICE_ALREADY_REGISTERED, DEVICE_NOT_REGISTERED,
		UNKNOWN_DEVICE, FAILED_ORDER_CREATION, FAILED_ORDER_MANIFEST_UPLOAD,
		// the agents' spellings (097 SOLRINEX, 257 LifePics)
		MissingDeviceHardwareID = DEVICE_HARDWARE_ID_NOT_SET, MissingDeviceCountryCode = COUNTRY_CODE_NOT_SET,
		c_CommunictationLinkDown = FAILED_TO_CONNECT, c_UnknownLifePicsError = AGENT_SPECIFIC,
		// the routing tier setup's spellings (021/212 FormSetupRoutingTierController): the service answered with its own error; the kiosk is registered already
		ServiceError = AGENT_SPECIFIC, AccountRegistered = DEVICE_ALREADY_REGISTERED, AlreadyRegistered = DEVICE_ALREADY_REGISTERED,
		// the SOLRINEX agent's (097) spellings and its own errors
		EIA_NO_ERROR = 11, Undefined = 12, LogoutEIAOperationsRequired = 13,
		EIA_HOST_FATAL_ERROR = FATAL, EIA_UNREGISTERED_DEVICE = DEVICE_NOT_REGISTERED, EIA_ORDER_INVALID = FAILED_ORDER_CREATION,
		ANY_ERROR = AGENT_SPECIFIC, UnexpectedError = AGENT_SPECIFIC, CANNOT_CONTACT_DEVICE_SERVICE = FAILED_TO_CONNECT,
		KioskAlreadyRegistered = DEVICE_ALREADY_REGISTERED, KioskMustBeReregistered = UNKNOWN_DEVICE,
		// the LifePics agent's (257) spellings
		e_unknown = AGENT_SPECIFIC, Failure = FATAL
	};
}
