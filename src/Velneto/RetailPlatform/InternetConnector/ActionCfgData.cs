using System;
using System.Linq;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;
using System.Text.RegularExpressions;

namespace Velneto.RetailPlatform.InternetConnector
{
    /// <summary>
    /// The Action Configuration Data Class
    /// </summary>
    public class ActionCfgData
    {
        private IState _requestSource;
        private string _baseKey;
        private string _actionName;

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="requestSource">The data source of the request being sent to the remote resource.</param>
        /// <param name="baseKey">The primary resource configuration key.</param>
        /// <param name="actionName">The configuration key for a resource action.</param>
        public ActionCfgData(IState requestSource, string baseKey, string actionName)
        {
            _requestSource = requestSource;
            _baseKey = baseKey;
            _actionName = actionName;
        }

        /// <summary>
        /// Gets the configuration key value pair where the action key should be redirected to some other key.
        /// </summary>
        private string ActionBaseKey
        {
            get {
                if (Cfg.ValueExists(_baseKey + "\\" + _actionName, "redirect")) {
                    return Cfg.GetString(_baseKey + "\\" + _actionName, "redirect");
                }

                return _baseKey + "\\" + _actionName;
            }
        }

        /// <summary>
        /// get the headers key.  By default the headers key follow the ActionBaseKey.
        /// </summary>
        private string HeadersKey
        {
            get {
                string headerKey = ActionBaseKey + @"\headers";
                if (Cfg.KeyExists(KeyTokenized(ActionBaseKey, "headers")))
                {
                    headerKey = KeyTokenized(ActionBaseKey, "headers");
                }

                return headerKey;
            }
        }

        /// <summary>
        /// Replaces token enclosed by '<%' and '%>' with value of the token.  
        /// If we could not find any token, it returns the input string.
        /// <param name="input">input string to be examined for HttpToken replacement.</param>
        /// </summary>
        private string ReplaceTokens(string input)
        {
            Regex tokenMatcher = new Regex("<%.*?%>");
            Match match = null;

            string tokenValue = input;
            string input1 = input;

            string tokenName = null;
            string lastTokenName = null;

            int indexOffset = 0;
            do
            {
                lastTokenName = (0 == indexOffset) ? tokenName : null;
                match = tokenMatcher.Match(input1, indexOffset); // match token with its value.
                if (!match.Success)
                {
                    if (0 < indexOffset)
                    {
                        indexOffset = 0; // Reset to the start of the string for another pass because we have made changes.
                        lastTokenName = null; // guarantees entry to next pass
                    }
                    else break; // No Tokens or no modifications of the input string.  return the input string.
                }
                else
                {
                    tokenName = match.Value.Trim(_tokenTrimChars);
                    tokenValue = _requestSource.GetStateValue(tokenName, input1);
                    if (tokenValue == null) // no corresponding value --> null is a special value.
                    {
                        return null;
                    }

                    input1 = input1.Substring(0, match.Index) + tokenValue + input1.Substring(match.Index + match.Length);
                    indexOffset = match.Index + tokenValue.Length;
                }
            } while (tokenName != lastTokenName); // no change in the token name in the last pass.
            return input1;
        }

        /// <summary>
        /// the key under which tokens will be stored
        /// </summary>
        /// <param name="beforeKeyPart"></param>
        /// <param name="afterKeyPart"></param>
        /// <returns></returns>
        private string KeyTokenized(string beforeKeyPart, string afterKeyPart)
        {
            string keyName = string.Empty;
            if (false == string.IsNullOrEmpty(beforeKeyPart)) keyName += beforeKeyPart.TrimEnd('\\');
            keyName += @"\tokenized";
            if (false == string.IsNullOrEmpty(afterKeyPart)) keyName += @"\" + afterKeyPart.TrimStart('\\');

            return keyName;
        }

        /// <summary>
        /// the key under which tokens will be stored.
        /// </summary>
        /// <param name="beforeKeyPart"></param>
        /// <returns></returns>
        private string KeyTokenized(string beforeKeyPart)
        {
            return KeyTokenized(beforeKeyPart, null);
        }

        private string GetActionCfgKey(string beforeKeyPart, string afterKeyPart)
        {
            string keyName =  string.Empty;
            string tokenizationKey = KeyTokenized(beforeKeyPart, afterKeyPart);
            if (Cfg.KeyExists(tokenizationKey))
            {
                keyName = tokenizationKey;
            }
            else
            {
                if (false == string.IsNullOrEmpty(beforeKeyPart)) keyName += beforeKeyPart.TrimEnd('\\');
                if (false == string.IsNullOrEmpty(afterKeyPart)) keyName += @"\" + afterKeyPart.TrimStart('\\');
            }

            return keyName;
        }

        private string GetActionCfgValue(string beforeKeyPart, string afterKeyPart, string valueName)
        {
            string result = string.Empty;
            if (Cfg.ValueExists(KeyTokenized(beforeKeyPart, afterKeyPart), valueName))
            {
                result = Cfg.GetString(KeyTokenized(beforeKeyPart, afterKeyPart), valueName);
                if (string.IsNullOrEmpty(result) == false)
                {
                    result = ReplaceTokens(result);
                }
            }
            else // standard value lookup
            {
                string keyName = false == string.IsNullOrEmpty(beforeKeyPart) ? beforeKeyPart.Trim('\\') : string.Empty;
                if (false == string.IsNullOrEmpty(afterKeyPart))
                {
                    if (false == string.IsNullOrEmpty(keyName)) keyName += @"\";
                    keyName += afterKeyPart.Trim('\\');
                }

                result = Cfg.GetString(keyName, valueName);
            }

            return result;
        }

        private string GetActionCfgValue(string valueName)
        {
            return GetActionCfgValue(ActionBaseKey, null, valueName);
        }

        //
        // CfgData implementation.
        //
        public string ActionName { get { return _actionName; } }
        public string Method { get { return GetActionCfgValue("method"); } }
        public bool ActionCfgKeyExists { get { return Cfg.KeyExists(ActionBaseKey); } } // verify the action specific configuration exists.

        public int Timeout { get { return Convert.ToInt32(GetActionCfgValue("timeout_milliseconds")); } }

        public string[] HeaderNames
        {
            get {
                string headerKey = HeadersKey;
                return Cfg.GetValueNames(headerKey);
            }
        }

        public string Scheme { get { return GetActionCfgValue("scheme"); } }
        public string Host { get { return GetActionCfgValue("host"); } }
        public string Path
        {
            get {
                string pathValue = GetActionCfgValue("path"); 
                pathValue = "/" + (pathValue ?? string.Empty).TrimStart('/');
                return pathValue;
            }
        }

        public string Port { get { return GetActionCfgValue("port"); } }

        public string Query
        {
            get {
                string query = "";
                if (UseNewTokenizedQuery) // build a query string for OAuth Signature calculation.
                {
                    string separator = QuerySeparator;
                    var queryParamDict = QueryParams;
                    if (queryParamDict != null)  // just to match the if clause in the first part of the block
                    query = queryParamDict.Aggregate("", (aggregatedQuery, nextParam) =>
                        {
                            // Do not encode the signature value; encode all others.
                            var queryValue = nextParam.Value;
                            if (nextParam.Key != SignatureParameterName && queryValue != null)
                            {
                                queryValue = System.Uri.EscapeDataString(queryValue);
                            }

                            return string.IsNullOrEmpty(aggregatedQuery) ? nextParam.Key + "=" + queryValue : aggregatedQuery + separator + nextParam.Key + "=" + queryValue;
                        });
                }
                else // old string based query retrieval
                {
                    query = GetActionCfgValue("query");
                }
                
                return query;
            }
        }

        /// <summary>
        /// returns all query params listed under the query configuration node as a dictionary.
        /// </summary>
        public Dictionary<string, string> QueryParams
        {
            get {
                string queryRootKey = CfgQueryKeyBase;
                string separator = QuerySeparator;
                Dictionary<string,string> queryParams = new Dictionary<string, string>();

                if (false == string.IsNullOrEmpty(queryRootKey))
                {
                    string[] parameters = Cfg.GetValueNames(queryRootKey);
                    foreach (var param in parameters)
                    {
                        string tokenizedValue = GetActionCfgValue(ActionBaseKey, "query", param);
                        queryParams[param] = tokenizedValue;
                    }
                }

                return queryParams;
            }
        }

        /// <summary>
        /// return all content parts listed under the supplied content key which should be either a
        /// section under the body key, body_part key, or header ket.
        /// </summary>
        public Dictionary<string, string> GetContentParts(string contentRootKey)
        {
            string queryRootKey = contentRootKey;
            string separator = QuerySeparator;
            Dictionary<string,string> contentParts = new Dictionary<string, string>();

            if (false == string.IsNullOrEmpty(queryRootKey))
            {
                string[] parameters = Cfg.GetValueNames(queryRootKey);
                foreach (var param in parameters)
                {
                    string tokenizedValue = GetActionCfgValue(queryRootKey, "", param);
                    contentParts[param] = tokenizedValue == null ? null : ReplaceTokens(tokenizedValue);
                }
            }

            return contentParts;
        }

        public List<RequestBodyPart> GetRequestBodyParts()
        {
            List<RequestBodyPart> bodyParts = new List<RequestBodyPart>();
            string[] bodyPartKeys = Cfg.GetSubKeyNames(CfgRequestBodyPartsKey);

            foreach (var bodyPartKey in bodyPartKeys)
            {
                var fullBodyPartKey = CfgRequestBodyPartsKey + @"\" + bodyPartKey;
                var contentHeader = GetActionCfgValue(fullBodyPartKey, "", "content-header");
                var contentType = GetActionCfgValue(fullBodyPartKey, "", "content-type");
                var content = GetRequestBodyPartContent(fullBodyPartKey);
                var name = bodyPartKey;

                if (false == string.IsNullOrEmpty(contentHeader)) { contentHeader = ReplaceTokens(contentHeader); }
                if (false == string.IsNullOrEmpty(contentType)) { contentType = ReplaceTokens(contentType); }
                if (false == string.IsNullOrEmpty(content)) { content = ReplaceTokens(content); }

                var newRequestBodyPart = new RequestBodyPart();
                newRequestBodyPart.Name = name;
                newRequestBodyPart.ContentHeader = contentHeader;
                newRequestBodyPart.Content = content;
                newRequestBodyPart.ContentType = contentType;

                bodyParts.Add(newRequestBodyPart);
            }

            return bodyParts;
        }

        /// <summary>
        /// returns the content data of a body part specifed by the key supplied through the argument.
        /// </summary>
        public string GetRequestBodyPartContent(String fullBodyPartKey)
        {
            string content = "";
            if (Cfg.KeyExists(fullBodyPartKey + @"\content"))
            {
                string separator = QuerySeparator;
                var queryParamDict = GetContentParts(fullBodyPartKey + @"\content");
                if (queryParamDict != null)  // just to match the if clause in the first part of the block
                content = queryParamDict.Aggregate("", (aggregatedQuery, nextParam) =>
                    {
                        var queryValue = nextParam.Value;
                        if (nextParam.Key != SignatureParameterName && queryValue != null)
                        {
                            queryValue = System.Uri.EscapeDataString(queryValue);
                        }

                        if (0 < aggregatedQuery.Length) { aggregatedQuery += separator; }
                        return aggregatedQuery + nextParam.Key + "=" + queryValue;
                    });
            }
            else
            {
                content = GetActionCfgValue(fullBodyPartKey, "", "content");
            }

            return content;
        }

        public string CfgRequestBodyPartsKey { get { return GetActionCfgKey(CfgBodyKeyBase, @"\body_parts"); } }

        public string CfgResponseBase { get { return ActionBaseKey + @"\response"; } }
        public string CfgErrorResponseBase { get { return ActionBaseKey + @"\error_response"; } }
        public string CfgQueryKeyBase { get { return GetActionCfgKey(ActionBaseKey, "query"); } }
        public string CfgBodyKeyBase { get { return GetActionCfgKey(ActionBaseKey, "body"); } }

        public string DataExtractorType { get { return Cfg.GetString(CfgResponseBase, "data_extractor"); } }
        public string ErrorExtractorType { get { return Cfg.GetString(CfgErrorResponseBase, "data_extractor"); } }
        public string QuerySeparator { get { return GetActionCfgValue("separator"); } }
        public string RequestBodyType { get { return GetActionCfgValue(CfgBodyKeyBase, "", "requestbody_type"); } }
        public string ResourceType { get { return GetActionCfgValue("resource_type"); } } // the remote resource type
        public string ResponsePairSeparator { get { return GetActionCfgValue(ActionBaseKey, @"response\url", "pair_separator"); } }
        public string ResponseKeyValueSeparator { get { return GetActionCfgValue(ActionBaseKey, @"response\url", "key_value_separator"); } }
        public string SignatureType { get { return GetActionCfgValue("signature_type"); } }
        public string SignatureParameterName { get { return GetActionCfgValue("signature_param_name"); } }
        public bool UseNewTokenizedQuery { get { return Cfg.KeyExists(CfgQueryKeyBase); } }

        public string BodyContentType
        {
            get {
                string defaultKey = ActionBaseKey;
                string tokenizedKey = KeyTokenized(ActionBaseKey);

                string result = null;
                if (Cfg.ValueExists(tokenizedKey, "body_content_type") ||  Cfg.ValueExists(defaultKey, "body_content_type"))
                {
                    result = GetActionCfgValue("body_content_type");
                    if (string.Empty.Equals(result))
                    {
                        result = null;
                    }
                }
                else// return default value in case if the configuration is missing.
                {
                    result = "application/x-www-form-urlencoded";
                }

                return result;
            }
        }

        public List<string> FileParameterNames
        {
            get {
                List<string> names = new List<string>();
                string rawString = GetActionCfgValue("file_param_name");
                if (!string.IsNullOrEmpty(rawString))
                {
                    var dirtyNames = rawString.Split(',');
                    for (int i = 0; i < dirtyNames.Length; i++) dirtyNames[i] = dirtyNames[i].Trim();
                    names = dirtyNames.ToList();
                }

                return names;
            }
        }

        [Obsolete] // authentication call is to be done using normal request.
        public string AuthenticationURL { get { return GetActionCfgValue("authentication_url"); } }
        public string AuthenticationEndedURL { get { return GetActionCfgValue(ActionBaseKey, @"response", "authentication_ended_url"); } }
        public string AuthenticationSuccessKey { get { return GetActionCfgValue(ActionBaseKey, @"response", "authentication_success_key"); } }
        public string GetAuthenticationUrl(ISignature signature)
        {
            var uriBuilder = new UriBuilder(GetActionCfgValue("authentication_url"));
            uriBuilder.Query = GetQueryParameters().GetQuery(this.QuerySeparator, this.SignatureParameterName, signature); // cannot use implicit property as it will return tokenized signature

            return uriBuilder.Uri.AbsoluteUri;
        }

        // returns header value
        public string GetHeaderValue(string header) { return GetActionCfgValue(ActionBaseKey, "headers", header); }

        /// <summary>
        /// retrieve custom configuration values under the base key.
        /// valueName is not tokenized.  if you want the tokenized version of the custom configuration, use GetTokenizedValue.
        /// </summary>
        public string GetValue(string valueName) { return GetActionCfgValue(ActionBaseKey, null, valueName); }

        /// <summary>
        /// retrieve custom configuration values based on the key and valueName supplied.  
        /// The key is appended to the ActionBaseKey and valueName is not tokenized.  
        /// if you want the tokenized version of the custom configuration, use GetTokenizedValue.
        /// </summary>
        public string GetValue(string key, string valueName) { return GetActionCfgValue(ActionBaseKey + @"\" + key.Trim('\\'), null, valueName); }

        /// <summary>
        /// Returns tokenized values based on the key supplied.  This is useful for dealing with multiple arbitrary values in the configuration file.
        /// </summary>
        public string GetTokenizedValue(string key, string valueName) { return GetActionCfgValue(ActionBaseKey, key, valueName); }

        public List<string> GetValueNames(string key) { return new List<string>(Cfg.GetValueNames(ActionBaseKey + @"\" + key)); }

        /// <summary>
        /// get query parameters from the configuration data
        /// </summary>
        /// <returns></returns>
        public RequestParameters GetQueryParameters()
        {
            RequestParameters parameters = new RequestParameters();

            // support key-valueName separation
            if (UseNewTokenizedQuery)
            {
                string queryKey = CfgQueryKeyBase;
                if (string.IsNullOrEmpty(queryKey))
                {
                    return parameters;
                }

                string[] valueNames = Cfg.GetValueNames(queryKey);
                foreach (var name in valueNames)
                {
                    string value = GetActionCfgValue(ActionBaseKey, "query", name);
                    parameters[name] = value;
                }
            }
            else
            {
                string query = GetActionCfgValue("query"); // if no value assigned, returns Value.Null
                if (string.IsNullOrEmpty(query) == false)
                {
                    // remove leading '?'
                    foreach (string pair in query.Split('&'))
                    {
                        string trimmedPair = pair.TrimStart('?');
                        string[] nameValue = trimmedPair.Split(new char[] { '=' }, 2);

                        if (nameValue.Length < 1) { continue; } // bad input
                        parameters[nameValue[0]] = (nameValue.Length == 2) ? nameValue[1] : String.Empty;
                    }
                }
            }

            return parameters;
        }

        /// <summary>
        /// create headers based on the action configuration values.
        /// </summary>
        public RequestParameters GetHeaderParameters(string headerName)
        {
            RequestParameters headerParams = new RequestParameters();
            string paramsRootKey = GetActionCfgKey(ActionBaseKey, "headers\\" + headerName);
            if (string.IsNullOrEmpty(paramsRootKey))
            {
                return headerParams;
            }

            string paramsKey = paramsRootKey + @"\" + @"params";
            foreach (var paramName in Cfg.GetValueNames(paramsKey))
            {
                string paramValue = GetActionCfgValue(ActionBaseKey, "headers\\" + headerName + @"\" + "params", paramName);
                headerParams[paramName] = paramValue;
            }

            headerParams.Separator = Cfg.GetString(paramsRootKey, "separator");
            return headerParams;
        }

        private static readonly char[] _tokenTrimChars = new char[] { '<', '>', '%' };
    }
}
