/*
 * Decides whether an exception from a remote service call is worth retrying, and turns SOAP fault
 * detail codes into EIAError values. ExceptionIsRetriable is the entry point: it tests the
 * exception's own type for timeout, I/O and communication errors, then defers to the SOAP, web and
 * typed-fault checks, returning true on the first match. The SOAP path pulls a code out of the
 * SoapException detail XML, and SoapExceptionDetailCodeToEIAError also uses that code. The rest
 * builds and throws sample exceptions of each kind so the classification can be exercised. The
 * public string overload throws one only when the RPZenriTia config set turns it on.
 */
using System;

using System.Net;

using System.ServiceModel;

using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

using DataContractSoapFaultDetail = Velneto.RetailPlatform.SOLRERIOOrderServiceV2Ref.OrderServiceV2.FaultMessage;

using EIAError = Velneto.RetailPlatform.ExternalInterfaceAgent.EIAError;
using Velneto.RetailPlatform.Config;


namespace Velneto.RetailPlatform.SOLRINEX
{
    /// <summary>
    /// Holds no fields, so the classification methods can be called in any order and from any
    /// thread. The test helpers are the only members that touch outside state: a local service and
    /// the config store.
    /// </summary>
    public static class SOLRINEXExceptionHelper
    {
        #region ExceptionIsRetriable

        /// <summary>
        /// Only the exception passed in is examined, never its InnerException, and a null argument
        /// falls through every check to false. FaultException&lt;T&gt; derives from
        /// CommunicationException, so the typed fault is excluded from the blanket communication
        /// rule and judged by FaultExceptionIsRetriable on its DetailCode instead. Any other
        /// FaultException, generic or not, still counts as a CommunicationException and is
        /// retriable.
        /// </summary>
        public static bool ExceptionIsRetriable(Exception ex)
        {
            // TimeoutException
            if (ex is System.TimeoutException)
                return true;

            // IOException
            if (ex is System.IO.IOException)
                return true;

            // CommunicationException
            if (ex is System.ServiceModel.CommunicationException && !(ex is System.ServiceModel.FaultException<DataContractSoapFaultDetail>))
                return true;

            // SoapExceptionIsRetriable
            if (SoapExceptionIsRetriable(ex))
                return true;

            // WebExceptionIsRetriable
            if (WebExceptionIsRetriable(ex))
                return true;

            // FaultExceptionIsRetriable
            if (FaultExceptionIsRetriable(ex))
                return true;


            // Anything else is treated as not retriable, for example a plain Exception, a typed
            // fault with another DetailCode, or a WebException with status UnknownError.
            return false;
        }


        /// <summary>
        /// Only a typed fault whose DetailCode equals INTERNAL_ERROR in any casing is retriable.
        /// For example "internal_error" gives true, while "NONRETRIABLE_ERROR" or a missing Detail
        /// gives false.
        /// </summary>
        internal static bool FaultExceptionIsRetriable(Exception ex)
        {
            System.ServiceModel.FaultException<DataContractSoapFaultDetail> faultExceptionDataContract = ex as System.ServiceModel.FaultException<DataContractSoapFaultDetail>;


            if (faultExceptionDataContract == null)
                return false;

            if (faultExceptionDataContract.Detail == null)
                return false;

            if (string.Compare("INTERNAL_ERROR", faultExceptionDataContract.Detail.DetailCode, true) == 0)
                return true;


            return false;
        }


        /// <summary>
        /// SoapExceptionDetailCode can fall back to the fault element's name, but only the exact,
        /// case-sensitive text "999600" makes the exception retriable here. A fault name such as
        /// "InternalErrorFault" without that DetailCode does not.
        /// </summary>
        internal static bool SoapExceptionIsRetriable(Exception ex)
        {
            var detailCode = SoapExceptionDetailCode(ex);

            if (string.IsNullOrEmpty(detailCode))
                return false;

            // Any internal error
            if (string.Compare("999600", detailCode) == 0)
                return true;

            return false;
        }


        /// <summary>
        /// Walks Detail, then its first child (the fault element), then that element's DetailCode
        /// child. Any missing step returns null, so a non-SOAP exception or an empty detail yields
        /// null. For example, a detail holding InternalErrorFault with DetailCode "999600" returns
        /// "999600". The same fault with no DetailCode child returns "InternalErrorFault".
        /// </summary>
        internal static string SoapExceptionDetailCode(Exception ex)
        {
            SoapException soapException = ex as SoapException;
            if (soapException == null)
                return null;

            if (soapException.Detail == null)
                return null;

            if (!soapException.Detail.HasChildNodes)
                return null;

            // Only the first child is read; any further elements under the detail are ignored.
            XmlNode faultNode = soapException.Detail.FirstChild;
            if (faultNode == null)
                return null;

            // DetailCode element
            var detailCode = SoapExceptionDetailCodeNodeInnerText(faultNode);
            // An empty DetailCode element counts as absent, so the fault name is used instead.
            if (!string.IsNullOrEmpty(detailCode))
                return detailCode;

            // Fault element name, e.g. "AlreadyRegisteredFault"
            var faultName = SoapExceptionFaultNodeLocalName(faultNode);

            return faultName;
        }


        /// <summary>
        /// LocalName drops any prefix, so an element written as ns8:AlreadyRegisteredFault yields
        /// "AlreadyRegisteredFault".
        /// </summary>
        internal static string SoapExceptionFaultNodeLocalName(XmlNode faultNode)
        {
            if (faultNode == null)
                return null;

            return faultNode.LocalName;
        }


        /// <summary>
        /// Searches only the direct children of the fault element, and the first name match wins,
        /// compared without regard to case. InnerText joins the text of every descendant, so a
        /// DetailCode with nested markup returns all of its text run together.
        /// </summary>
        internal static string SoapExceptionDetailCodeNodeInnerText(XmlNode faultNode)
        {
            if (faultNode == null)
                return null;

            if (!faultNode.HasChildNodes)
                return null;

            XmlNode detailCodeChildNode = null;
            XmlNodeList childNodes = faultNode.ChildNodes;
            if (childNodes == null)
                return null;

            foreach (XmlNode childNode in childNodes)
            {
                if (string.Compare("DetailCode", childNode.LocalName, true) == 0 ||
                    string.Compare("Detail Code", childNode.LocalName, true) == 0)
                {
                    detailCodeChildNode = childNode;
                    break;
                }
            }

            if (detailCodeChildNode == null)
                return null;

            return detailCodeChildNode.InnerText;
        }


        /// <summary>
        /// detailCode must not be null because ToUpper is called on it; callers pass the result of
        /// SoapExceptionDetailCode. Uppercasing lets a fault-name fallback match in any casing. For
        /// example, "AlreadyRegisteredFault" becomes "ALREADYREGISTEREDFAULT" and maps to
        /// KioskAlreadyRegistered, and "999602" maps to KioskMustBeReregistered.
        /// </summary>
        internal static EIAError SoapExceptionDetailCodeToEIAError(string detailCode)
        {
            EIAError eiaError = EIAError.UnexpectedError;

            switch (detailCode.ToUpper())
            {
                // Any internal error
                case "999600":
                    eiaError = EIAError.LogoutEIAOperationsRequired;
                    break;

                // Already Registered
                case "999601":
                case "ALREADYREGISTEREDFAULT":
                    eiaError = EIAError.KioskAlreadyRegistered;
                    break;

                // Unknown Device
                case "999602":
                case "UNKNOWNDEVICEFAULT":
                    eiaError = EIAError.KioskMustBeReregistered;
                    break;

                // Input order errors
                case "999611":
                case "999612":
                case "999613":
                case "999614":
                case "999615":
                case "999616":
                case "999617":
                case "999618":
                case "999619":
                case "999620":
                case "999621":
                case "999622":
                case "999623":
                case "999624":
                case "999625":
                    // Every code in this group yields UnexpectedError, the same value an unlisted
                    // code gets from default.
                    eiaError = EIAError.UnexpectedError;
                    break;

                default:
                    eiaError = EIAError.UnexpectedError;
                    break;
            }

            return eiaError;
        }
        #endregion




        #region WebExceptionIsRetriable

        /// <summary>
        /// Accepts only a WebException whose transport status is in the list below. For
        /// ProtocolError, the HTTP status code must also be 500, 502, 503 or 504. The || chain
        /// short-circuits, so the response is cast only when Status is ProtocolError. For example,
        /// ProtocolError with 300 or 404 gives false, and so does status UnknownError.
        /// </summary>
        internal static bool WebExceptionIsRetriable(Exception ex)
        {
            WebException webException = ex as WebException;
            if (webException == null)
                return false;

            // Repeatable web exceptions
            if (webException.Status == WebExceptionStatus.ConnectFailure ||
                webException.Status == WebExceptionStatus.ConnectionClosed ||
                webException.Status == WebExceptionStatus.KeepAliveFailure ||
                webException.Status == WebExceptionStatus.NameResolutionFailure ||
                webException.Status == WebExceptionStatus.PipelineFailure ||
                webException.Status == WebExceptionStatus.ReceiveFailure ||
                webException.Status == WebExceptionStatus.RequestCanceled ||
                webException.Status == WebExceptionStatus.SendFailure ||
                webException.Status == WebExceptionStatus.ServerProtocolViolation ||
                webException.Status == WebExceptionStatus.Timeout ||
                (webException.Status == System.Net.WebExceptionStatus.ProtocolError && (((HttpWebResponse)webException.Response).StatusCode == HttpStatusCode.InternalServerError)) ||
                (webException.Status == System.Net.WebExceptionStatus.ProtocolError && (((HttpWebResponse)webException.Response).StatusCode == HttpStatusCode.BadGateway)) ||
                (webException.Status == System.Net.WebExceptionStatus.ProtocolError && (((HttpWebResponse)webException.Response).StatusCode == HttpStatusCode.ServiceUnavailable)) ||
                (webException.Status == System.Net.WebExceptionStatus.ProtocolError && (((HttpWebResponse)webException.Response).StatusCode == HttpStatusCode.GatewayTimeout))
                )
            {
                //  WebException protocolError HttpWebResponse HttpStatusCode StatusCode
                //      ServiceUnavailable =	503,
                //      InternalServerError =	500,
                //      GatewayTimeout =	504	
                //      BadGateway =	502,

                return true;
            }

            // Reached for non-WebException input and for every status or HTTP code not listed
            // above.
            return false;
        }

        #endregion




        #region ZenriTia TEMP FOR TESTING

        /// <summary>
        /// Builds a SoapException whose detail has the shape faultName &gt; ErrorCode, DetailCode,
        /// Description. SoapExceptionDetailCode can then be tested against both the DetailCode path
        /// and the fault-name fallback. For example, (true, "MissingOrderIdFault", "Error Code",
        /// "Missing Order Id Error", "999615", msg) yields detail code "999615".
        /// </summary>
        internal static SoapException BuildSoapException(
            bool includeDetailNode,
            string faultName,
            string errorCode,
            string description,
            string detailCode,
            string message
            )
        {
            // With includeDetailNode false the detail stays null, so SoapExceptionDetailCode
            // returns null and the exception is neither retriable nor mapped.
            XmlNode soapDetailNode = null;
            if (includeDetailNode)
            {
                XmlDocument xmlDoc = new XmlDocument();
                soapDetailNode = xmlDoc.CreateNode(
                    XmlNodeType.Element,
                    SoapException.DetailElementName.Name,
                    SoapException.DetailElementName.Namespace);

                // With an empty faultName the detail element has no children, which
                // SoapExceptionDetailCode also reads as no code.
                if (!string.IsNullOrEmpty(faultName))
                {
                    XmlNode faultNameElementNode =
                        xmlDoc.CreateNode(
                            XmlNodeType.Element,
                            "ns8",
                            faultName,
                            "http://tempuri.org/");

                    // Children are added in the order ErrorCode, DetailCode, Description. Each is
                    // added only when its value is non-empty, so omitting detailCode exercises the
                    // fault-name fallback.
                    soapDetailNode.AppendChild(faultNameElementNode);
                    {
                        if (!string.IsNullOrEmpty(errorCode))
                        {
                            XmlNode errorCodeElementNode =
                            xmlDoc.CreateNode(
                                XmlNodeType.Element,
                                "ns5",
                                "ErrorCode",
                                "http://tempuri.org/");
                            errorCodeElementNode.InnerText = errorCode;
                            faultNameElementNode.AppendChild(errorCodeElementNode);
                        }

                        if (!string.IsNullOrEmpty(detailCode))
                        {
                            XmlNode detailCodeElementNode =
                            xmlDoc.CreateNode(
                                XmlNodeType.Element,
                                "ns5",
                                "DetailCode",
                                "http://tempuri.org/");
                            detailCodeElementNode.InnerText = detailCode;
                            faultNameElementNode.AppendChild(detailCodeElementNode);
                        }

                        if (!string.IsNullOrEmpty(description))
                        {
                            XmlNode descriptionElementNode =
                            xmlDoc.CreateNode(
                                XmlNodeType.Element,
                                "ns5",
                                "Description",
                                "http://tempuri.org/");
                            descriptionElementNode.InnerText = description;
                            faultNameElementNode.AppendChild(descriptionElementNode);
                        }
                    }
                }
            }

            // Uses the client fault code and a fixed actor string; only the message and detail
            // vary between calls.
            SoapException soapException = new SoapException(
                message,
                SoapException.ClientFaultCode,
                "SoapExceptionTestURI",
                soapDetailNode);

            return soapException;
        }

        /// <summary>
        /// Starts the local WebExceptionStatusCodeService and calls it to get a WebException with the given status code.
        /// </summary>
        internal static WebException GenerateWebExceptionWithStatusCode(
            HttpStatusCode statusCode,
            string message)
        {
            WebException webException = null;

            try
            {
                WebExceptionStatusCodeService.Start();

                webException = GenerateWebExceptionWithStatusCodeCallOnly(
                    statusCode,
                    message);
            }
            finally
            {
                // The finally block stops the service even when the call throws, so a failed
                // attempt leaves no listener running.
                WebExceptionStatusCodeService.Stop();
            }

            return webException;
        }

        /// <summary>
        /// Calls the local WebExceptionStatusCodeService to get a WebException with the given status code.
        /// </summary>
        internal static WebException GenerateWebExceptionWithStatusCodeCallOnly(
            HttpStatusCode statusCode,
            string message)
        {
            WebException webException = null;

            try
            {
                // The status code goes into the query string as its integer value, for example 502
                // for BadGateway.
                var queryString = "http://localhost:7000/WebExceptionStatusCodeService/generatewebexception?statuscode=" + (int)statusCode;
                WebClient wclient = new WebClient();
                // The returned text is discarded; only the exception that DownloadString throws is
                // used.
                string strReturned = wclient.DownloadString(queryString);
            }
            catch (Exception ex)
            {
                webException = ex as WebException;

                // Rebuilds the exception with the caller's message and drops the inner exception.
                // Status and Response are kept, so WebExceptionIsRetriable can still read the HTTP
                // status code from the response.
                webException = new WebException(
                    message,
                    null, // innerException
                    webException.Status,
                    webException.Response);
            }

            // Null when DownloadString returned normally.
            return webException;
        }


        /// <summary>
        /// Each member selects one exception that ThrowExceptionForTesting throws. TestRetries_
        /// members produce a type, status, detail code or, through the local service, an HTTP
        /// status code that ExceptionIsRetriable accepts; TestNoRetries_ members produce ones it
        /// rejects. The numeric values matter because Enum.TryParse also accepts numbers, so a
        /// config value of "11" selects TestRetries_TimeoutException.
        /// </summary>
        internal enum TestExceptionEnum
        {
            Test_NoException = 0,

            TestNoRetries_Exception = 1,
            TestNoRetries_FaultException_NonRetriableError = 2,
            TestNoRetries_SoapException = 3,
            TestNoRetries_SoapException_NonRetriableError = 4,
            TestNoRetries_WebException = 5,
            TestNoRetries_WebExceptionStatus_NonRetriableStatus = 6,
            TestNoRetries_WebExceptionStatusCode_NonRetriableStatusCode = 7,

            TestRetries_CommunicationException = 8,
            TestRetries_FaultException_InternalError = 9,
            TestRetries_SoapException_InternalError_999600 = 10,
            TestRetries_TimeoutException = 11,
            TestRetries_WebExceptionStatus_ConnectFailure = 12,
            TestRetries_WebExceptionStatus_ConnectionClosed = 13,
            TestRetries_WebExceptionStatus_KeepAliveFailure = 14,
            TestRetries_WebExceptionStatus_NameResolutionFailure = 15,
            TestRetries_WebExceptionStatus_PipelineFailure = 16,
            TestRetries_WebExceptionStatus_ReceiveFailure = 17,
            TestRetries_WebExceptionStatus_RequestCanceled = 18,
            TestRetries_WebExceptionStatus_SendFailure = 19,
            TestRetries_WebExceptionStatus_ServerProtocolViolation = 20,
            TestRetries_WebExceptionStatus_Timeout = 21,
            TestRetries_WebExceptionStatus_ProtocolError_BadGateway = 22,
            TestRetries_WebExceptionStatus_ProtocolError_GatewayTimeout = 23,
            TestRetries_WebExceptionStatus_ProtocolError_InternalServerError = 24,
            TestRetries_WebExceptionStatus_ProtocolError_ServiceUnavailable = 25,
        }

        /// <summary>
        /// Returns the exception instead of letting it escape. The result is null for
        /// Test_NoException or any value with no case.
        /// </summary>
        internal static Exception GetExceptionForTesting(TestExceptionEnum exceptionEnum)
        {
            Exception testException = null;

            try
            {
                ThrowExceptionForTesting(exceptionEnum);
            }
            catch (Exception ex)
            {
                testException = ex;
            }

            return testException;
        }

        /// <summary>
        /// Cases that need an HTTP status code call GenerateWebExceptionWithStatusCode, which
        /// starts and stops the local service on every call.
        /// </summary>
        internal static void ThrowExceptionForTesting(TestExceptionEnum exceptionEnum)
        {
            switch (exceptionEnum)
            {
                 case TestExceptionEnum.TestNoRetries_Exception:
                    throw new Exception(exceptionEnum.ToString());

                 case TestExceptionEnum.TestNoRetries_FaultException_NonRetriableError:
                    // A typed fault is also a CommunicationException, so this case checks that the
                    // DetailCode, not the base type, decides.
                    throw new System.ServiceModel.FaultException<DataContractSoapFaultDetail>
                        (
                            new DataContractSoapFaultDetail()
                            {
                                DetailCode = "NONRETRIABLE_ERROR"
                            }
                        );

                 case TestExceptionEnum.TestNoRetries_SoapException:
                    // Built without a detail node, so no detail code can be found.
                    throw BuildSoapException(
                        false,
                        null,
                        null,
                        null,
                        null,
                        exceptionEnum.ToString()
                        );

                 case TestExceptionEnum.TestNoRetries_SoapException_NonRetriableError:
                    // The code 999615 is found through DetailCode; it is not "999600", so the
                    // exception is not retriable, and it maps to UnexpectedError.
                    throw BuildSoapException(
                        true,
                        "MissingOrderIdFault",
                        "Error Code",
                        "Missing Order Id Error",
                        "999615",
                        exceptionEnum.ToString()
                        );

                 case TestExceptionEnum.TestNoRetries_WebException:
                    // A WebException built from a message alone has status UnknownError, which is
                    // not in the retriable list.
                    throw new WebException(exceptionEnum.ToString());

                 case TestExceptionEnum.TestNoRetries_WebExceptionStatus_NonRetriableStatus:
                    throw new WebException(exceptionEnum.ToString(), WebExceptionStatus.UnknownError);

                 case TestExceptionEnum.TestNoRetries_WebExceptionStatusCode_NonRetriableStatusCode:
                    // 300 comes back as ProtocolError, but it is not one of the four retriable
                    // HTTP codes.
                    throw GenerateWebExceptionWithStatusCode(
                        HttpStatusCode.MultipleChoices,
                        exceptionEnum.ToString()
                        );



                  case TestExceptionEnum.TestRetries_CommunicationException:
                    throw new System.ServiceModel.CommunicationException(exceptionEnum.ToString());


                 case TestExceptionEnum.TestRetries_FaultException_InternalError:
                    throw new System.ServiceModel.FaultException<DataContractSoapFaultDetail>
                        (
                            new DataContractSoapFaultDetail()
                            {
                                DetailCode = "INTERNAL_ERROR"
                            }
                        );

                 case TestExceptionEnum.TestRetries_SoapException_InternalError_999600:
                    // DetailCode "999600" is the one SOAP code SoapExceptionIsRetriable accepts.
                    throw BuildSoapException(
                        true,
                        "InternalErrorFault",
                        "Error Code",
                        "Internal Error",
                        "999600",
                        exceptionEnum.ToString()
                        );

                 case TestExceptionEnum.TestRetries_TimeoutException:
                    throw new System.TimeoutException(exceptionEnum.ToString());

                 case TestExceptionEnum.TestRetries_WebExceptionStatus_ConnectFailure:
                    throw new WebException(exceptionEnum.ToString(), WebExceptionStatus.ConnectFailure);

                 case TestExceptionEnum.TestRetries_WebExceptionStatus_ConnectionClosed:
                    throw new WebException(exceptionEnum.ToString(), WebExceptionStatus.ConnectionClosed);

                 case TestExceptionEnum.TestRetries_WebExceptionStatus_KeepAliveFailure:
                    throw new WebException(exceptionEnum.ToString(), WebExceptionStatus.KeepAliveFailure);

                 case TestExceptionEnum.TestRetries_WebExceptionStatus_NameResolutionFailure:
                    throw new WebException(exceptionEnum.ToString(), WebExceptionStatus.NameResolutionFailure);

                 case TestExceptionEnum.TestRetries_WebExceptionStatus_PipelineFailure:
                    throw new WebException(exceptionEnum.ToString(), WebExceptionStatus.PipelineFailure);

                 case TestExceptionEnum.TestRetries_WebExceptionStatus_ReceiveFailure:
                    throw new WebException(exceptionEnum.ToString(), WebExceptionStatus.ReceiveFailure);

                 case TestExceptionEnum.TestRetries_WebExceptionStatus_RequestCanceled:
                    throw new WebException(exceptionEnum.ToString(), WebExceptionStatus.RequestCanceled);

                 case TestExceptionEnum.TestRetries_WebExceptionStatus_SendFailure:
                    throw new WebException(exceptionEnum.ToString(), WebExceptionStatus.SendFailure);

                 case TestExceptionEnum.TestRetries_WebExceptionStatus_ServerProtocolViolation:
                    throw new WebException(exceptionEnum.ToString(), WebExceptionStatus.ServerProtocolViolation);

                 case TestExceptionEnum.TestRetries_WebExceptionStatus_Timeout:
                    throw new WebException(exceptionEnum.ToString(), WebExceptionStatus.Timeout);

                 case TestExceptionEnum.TestRetries_WebExceptionStatus_ProtocolError_BadGateway:
                    throw GenerateWebExceptionWithStatusCode(
                        HttpStatusCode.BadGateway,
                        exceptionEnum.ToString()
                        );

                 case TestExceptionEnum.TestRetries_WebExceptionStatus_ProtocolError_GatewayTimeout:
                    throw GenerateWebExceptionWithStatusCode(
                        HttpStatusCode.GatewayTimeout,
                        exceptionEnum.ToString()
                        );

                 case TestExceptionEnum.TestRetries_WebExceptionStatus_ProtocolError_InternalServerError:
                    throw GenerateWebExceptionWithStatusCode(
                        HttpStatusCode.InternalServerError,
                        exceptionEnum.ToString()
                        );

                 case TestExceptionEnum.TestRetries_WebExceptionStatus_ProtocolError_ServiceUnavailable:
                    throw GenerateWebExceptionWithStatusCode(
                        HttpStatusCode.ServiceUnavailable,
                        exceptionEnum.ToString()
                        );

                 // Nothing is thrown, so the caller carries on normally.
                 case TestExceptionEnum.Test_NoException:
                 default:
                    // Exception not thrown
                    break;
            }
        }

        /// <summary>
        /// Flow: the enabling flag must be true, then the set is reloaded, then the per-method key
        /// must hold an enum name or number, and only then is the chosen exception thrown. Any
        /// failed step returns quietly.
        /// </summary>
        public static void ThrowExceptionForTesting(string methodName)
        {
            // by default the test exceptions should not be thrown so that existing code is not affected
            if (!Cfg.GetBool("\\RPZenriTia\\", "ThrowExceptionForTesting", false))
                return;

            // Runs after the flag check and before the per-method key is read, so that key is read
            // from the reloaded set.
            Cfg.ReloadConfigSet("RPZenriTia");

            // <add key="ExceptionToThrowForTesting_GetCustomerSetup" value="TestNoRetries_WebException" />
            string exceptionToThrow = Cfg.GetString("\\RPZenriTia\\", "ExceptionToThrowForTesting_" + methodName, "");
            if (string.IsNullOrEmpty(exceptionToThrow))
                return;

            TestExceptionEnum testExceptionEnum = TestExceptionEnum.Test_NoException;
            // Matching ignores case, so "testretries_timeoutexception" selects
            // TestRetries_TimeoutException. An unrecognised name returns without throwing.
            if (!Enum.TryParse<TestExceptionEnum>(exceptionToThrow, true, out testExceptionEnum))
                return;

           ThrowExceptionForTesting(testExceptionEnum);
        }

        #endregion
    }
}
