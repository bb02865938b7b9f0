using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Web.Script.Serialization;
using System.Runtime.Serialization.Json;
using Velneto.RetailPlatform.Http;
using Velneto.RetailPlatform.Config;
using System.IO;
using System.Web;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;

namespace Velneto.PM.CloudConfiguration.Tasks.Applications
{
	public class ApplicationsTask : TaskBase
	{
		protected class StringDownloadResponse
		{
			public string Url;
			public string Body;
			public HttpStatusCode Status = HttpStatusCode.OK;
		}

		private string _downloadLocation;

		private void HandleWebException(WebException err, out HttpStatusCode httpStatus, out string errorMessage)
		{
			httpStatus = HttpStatusCode.OK;
			errorMessage = null;
			if (err.Status == WebExceptionStatus.ProtocolError)
			{
				StringBuilder sb = new StringBuilder();
				try
				{
					using (System.IO.StreamReader reader = new System.IO.StreamReader(err.Response.GetResponseStream()))
					{
						using (System.IO.StringWriter writer = new System.IO.StringWriter(sb))
						{
							writer.Write(reader.ReadToEnd());
						}
					}

					httpStatus = ((HttpWebResponse)err.Response).StatusCode;
					string innerMessage = null;
					HttpStatusCode innerStatusCode = HttpStatusCode.OK;
					if (err.InnerException != null && err.InnerException is WebException)
					{
						HandleWebException((WebException)err.InnerException, out innerStatusCode, out innerMessage);
						if (!String.IsNullOrEmpty(innerMessage))
						{
							sb.Append(Environment.NewLine + "Inner exception: " + innerMessage);
						}
						if (httpStatus == HttpStatusCode.OK && innerStatusCode != HttpStatusCode.OK)
						{
							httpStatus = innerStatusCode;
						}
					}
					errorMessage = sb.ToString();
				}
				catch (Exception x)
				{
					Log.LogErr("ApplicationsTask.HandleWebException - exception while getting information from the web exception." + Environment.NewLine + x.ToString());
				}
			}
			else
			{
				errorMessage = err.Message;
			}
		}

		/// <summary>
		/// This is always "production" or "staging".
		/// </summary>
		protected string CfgRequestMode
		{
			get
			{
				if (!Cfg.ValueExists(CfgKey, "mode")) { return "production"; }
				String temp = Cfg.GetString(CfgKey, "mode").ToLower();
				if (temp != "production" && temp != "staging") { return "production"; }
				return temp;
			}
		}
		/// <summary>
		/// This is the value of the domain attribute from CfgKey\request\(production or staging).
		/// </summary>
		protected string CfgRequestDomain
		{
			get
			{
				return Cfg.GetString(CfgKey + "\\request\\" + CfgRequestMode, "domain");
			}
		}
		/// <summary>
		/// Get the value in CfgKey\request\version_to_append.
		/// Replace the "{0}" in the value with the full product version.
		/// If the full product version evalutes to only two decimals, append a third decimal and make it 0.
		/// </summary>
		protected string CfgRequestVersionToAppend
		{
			get
			{
                string returnValue = null;
                returnValue = Cfg.GetString(CfgKey + "\\request", "version_to_append");
				string buildVersion = VersionService.FullProductVersion_NumberOnly();
				if (buildVersion.Split(new char[] { '.' }).Length == 2) { buildVersion += ".0"; }
                returnValue = string.Format(returnValue, buildVersion);
                return returnValue;
			}
		}
		/// <summary>
		/// Get the flattened value of all defined replacement key-value pairs.
		/// </summary>
		/// <param name="replacementKey">
		/// Starting path in the configuration hive to retrieve all replacement key-value pairs. Not null.
		/// Each replacement key-value pair is defined in its own key beneath the replacementKey.
		/// Each replacement key-value pair key must be uniquely named from its siblings beneath the replacementKey parameter.
		/// The key underneath replacementKey may contain arbitrary information.
		/// The replacementKey must have an attribute named "key" and an attribute named "value."
		/// The value of the "key" attribute must be a valid key path relative to the replacementKey path.
		/// The value of the "value" attribute must be a default value for the relative key.
		/// </param>
		/// <returns>
		/// A flattened string built from all key-value pairs defined beneath the replacementKey.
		/// null will be returned if a programming exception occurred.
		/// An empty string will be returned if there were no replacement key-value pairs defined.
		/// </returns>
		protected string GetCfgReplaceableValue(string replacementKey)
		{
			var subKeys = Cfg.GetSubKeyNames(replacementKey).OrderBy(n => n);
			string returnValue = null;
			foreach (var subKey in subKeys)
			{
				returnValue = GetCfgReplaceableItemPairValue(replacementKey + "\\" + subKey, returnValue);
			}
			return returnValue;
		}
		/// <summary>
		/// Get the value parsed from the configuration hive using the "key" and "value" attributes.
		/// </summary>
		/// <param name="itemKey">
		/// Key in the configuration hive to the key and value attributes. Not null.
		/// The key must have an attribute named "key" and an attribute named "value."
		/// The value of the "key" attribute must be a valid key path relative to the itemKey path.
		/// The value of the "value" attribute must be a default value for the relative key.
		/// </param>
		/// <param name="keyReplacement">
		/// A replacement value for the value of the "key" attribute. It may be null.
		/// </param>
		/// <returns>The value parsed from the configuration hive, as described.</returns>
		protected string GetCfgReplaceableItemPairValue(string itemKey, string keyReplacement = null)
		{
			string subKey = Cfg.GetString(itemKey, "key");
			string subValue = Cfg.GetString(itemKey, "value");
			if (keyReplacement != null)
			{
				subKey = string.Format(subKey, keyReplacement);
			}
			return Cfg.GetString(subKey, subValue);
		}

		/// <summary>
		/// This is the address of the all-applications data.
		/// Cannot be an empty string.
		/// </summary>
		protected string DownloadLocation
		{
			get
			{
				if (_downloadLocation == null)
				{
					var returnValue = new UriBuilder();
					returnValue.Scheme = "https";
					returnValue.Host = this.CfgRequestDomain;

					string node = CfgKey + "\\request";

					string path = Cfg.GetString(node, "path", null);
					if (!String.IsNullOrWhiteSpace(path))
					{
						returnValue.Path = path;
					}

					string query = Cfg.GetString(node, "query", String.Empty);
					string replacementKey = node + "\\query_replacements";
					var replacementKeys = Cfg.GetSubKeyNames(replacementKey).OrderBy(v => v);
					if (!String.IsNullOrWhiteSpace(query) && 0 < replacementKeys.Count())
					{
						var replacementValues = new List<String>();
						string replacementValue = null;
						foreach (string replacementSubKey in replacementKeys)
						{
							replacementValue = this.GetCfgReplaceableValue(replacementKey + "\\" + replacementSubKey);
							replacementValue = replacementValue != null ? replacementValue : string.Empty;
							replacementValues.Add(HttpUtility.UrlEncode(replacementValue));
						}
						try
						{
							query = string.Format(query, replacementValues.ToArray());
						}
						catch (Exception x)
						{
							returnValue = null;
							StringBuilder sb = new StringBuilder();
							sb.AppendLine("ApplicationsTask.get_DownloadLocation - failed to format the query string.");
							sb.AppendLine(string.Format("key: '{0}'", replacementKey));
							sb.AppendLine(string.Format("query string: '{0}'", query));
							sb.AppendLine(string.Format("query replacements: '{0}'", string.Join(",", replacementValues)));
							sb.AppendLine(x.ToString());
							Log.LogErr(sb.ToString());
						}

						// Work on this a little bit as there are a few special cases that need to be ameniable by query strings;
						// e.g., no 3-letter countries in the query, no non-numeric K number, and no trailing comma in the locales list.
						System.Collections.Specialized.NameValueCollection parts = HttpUtility.ParseQueryString(query);
						string key = null;
						for (int i = 0; i < parts.Count; i++)
						{
							key = parts.Keys[i];
							if (key.ToLower() == "country")
							{
								replacementValue = parts[key];
								// If the country is three letters long, treat it as an ISO-3.
								if (replacementValue != null && replacementValue.Length == 3)
								{
									replacementValue = Cfg.GetString("CountryCodeMap", replacementValue, null);
								}
								parts[key] = replacementValue;
							}
							else if (key.ToLower() == "knumber")
							{
								replacementValue = parts[key];
								replacementValue = new string(replacementValue.Where(c => Char.IsDigit(c)).ToArray());
								parts[key] = replacementValue;
							}
							else if (key.ToLower() == "locales")
							{
								replacementValue = parts[key];
								if (!String.IsNullOrEmpty(replacementValue) && replacementValue.EndsWith(","))
								{
									replacementValue = replacementValue.TrimEnd(new char[] { ',' });
								}
								parts[key] = replacementValue;
							}
						}
						if (parts != null && 0 < parts.Count)
						{
							query = parts.ToString();
						}
						query += CfgRequestVersionToAppend;
					}
					if (returnValue != null)
					{
						returnValue.Query = query;
						_downloadLocation = returnValue.ToString();
					}
				}
				return _downloadLocation;
			}
		}
		protected StringDownloadResponse DownloadJsonData()
		{
			string url = null;
			Velneto.RetailPlatform.Http.WebClient client = null;
			HttpStatusCode status = HttpStatusCode.OK;
			string body = null;
			try
			{
				url = this.DownloadLocation;
				if (String.IsNullOrWhiteSpace(url))
				{
					Log.LogWarn("ApplicationsTask.DownloadJsonData - the download URL is null, empty, or whitespace. No information will be downloaded.");
					return null;
				}

				client = new Velneto.RetailPlatform.Http.WebClient();
				client.AcceptCompressedResponse = true;
				client.Encoding = Encoding.UTF8;
				client.Headers.Add(HttpRequestHeader.Accept, "application/json");
				body = client.DownloadString(new Uri(url));
			}
			catch (WebException wex)
			{
				HandleWebException(wex, out status, out body);
				StringBuilder sb = new StringBuilder();
				sb.AppendLine("ApplicationsTask.DownloadJsonData - web exception downloading the application JSON.");
				sb.AppendLine("url: '" + (url != null ? url : "NULL") + "'");
				sb.AppendLine(string.Format("status: {0}", status));
				sb.AppendLine("body (starts next line):");
				sb.AppendLine(body != null ? body : "NULL");
				Log.LogErr(sb.ToString());
				if (status == HttpStatusCode.OK)
				{
					body = null;
				}
			}
			catch (Exception x)
			{
				Log.LogErr("ApplicationsTask.DownloadJsonData - exception downloading the application JSON." + Environment.NewLine + x.ToString());
			}
			finally
			{
				if (Log.LogLevel <= 3)
				{
					StringBuilder sb = new StringBuilder();
					sb.AppendLine("ApplicationsTask.DownloadJsonData - information.");
					sb.AppendLine("url: '" + (url != null ? url : "NULL") + "'");
					sb.AppendLine("body (starts next line):");
					sb.AppendLine(body != null ? body : "NULL");
					Log.LogInfo(sb.ToString());
				}
				if (client != null)
				{
					client.Dispose();
					client = null;
				}
			}
			return new StringDownloadResponse()
			{
				Url = url,
				Status = status,
				Body = body
			};
		}

		protected T FindDeserializedObject<T>(object parent, IEnumerable<object> path, bool throwException = false)
		{
			if (parent == null) { return default(T); }
			object child = null;
			var childKey = path.First();
			var remainingPath = path.Skip(1);
			try
			{
				if (parent is IEnumerable<object>)
				{
					IEnumerable<object> l = (IEnumerable<object>)parent;
					int index = Convert.ToInt32(childKey);
					if (-1 < index && index < l.Count())
					{
						child = l.ElementAt(index);
					}
				}
				else if (parent is Dictionary<string, object>)
				{
					Dictionary<string, object> d = (Dictionary<string, object>)parent;
					string key = Convert.ToString(childKey);
					if (d.ContainsKey(key))
					{
						child = d[key];
					}
				}

				if (remainingPath.Count() < 1)
				{
					return (T)child;
				}
			}
			catch (Exception x)
			{
				if (throwException) { throw; }
				Log.LogErr("ApplicationsTask.FindDeserializedObject - exception getting child '{0}' from parent '{1}'." + Environment.NewLine + x.ToString(), Convert.ToString(childKey), parent);
				return default(T);
			}
			return FindDeserializedObject<T>(child, remainingPath, throwException);
		}
		protected T FindDeserializedObject<T>(string json, IEnumerable<object> path, out object root)
		{
			root = null;
			try
			{
				JavaScriptSerializer serializer = new JavaScriptSerializer();
				root = serializer.DeserializeObject(json);
			}
			catch (Exception x)
			{
				Log.LogErr("ApplicationsTask.FindDeserializedObject - exception deserializing the json to a Dictionary<string, object>. JSON: '" + json + "'" + Environment.NewLine + x.ToString());
			}

			if (root == null)
			{
				return default(T);
			}

			T returnValue = default(T);
			try
			{
				returnValue = FindDeserializedObject<T>(root, path, true);
			}
			catch (Exception x)
			{
				Log.LogErr("ApplicationsTask.FindDeserializedObject - exception getting a child from a parent. JSON: '" + json + "'" + Environment.NewLine + x.ToString());
			}

			return returnValue;
		}

		private ApplicationObjectCollection JsonToApplicationObjectCollection(string json)
		{
			if (String.IsNullOrWhiteSpace(json))
			{
				throw new ArgumentException("The JSON string is either null, empty, or white space.", "json");
			}

			ApplicationObjectCollection applicationObjects = null;
			try
			{
				DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(ApplicationObjectCollection));
				using (MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(json)))
				{
					applicationObjects = serializer.ReadObject(stream) as ApplicationObjectCollection;
				}
			}
			catch (Exception x)
			{
				Log.LogErr("ApplicationsTask.JsonToApplicationObjectCollection - exception deserializing the application JSON." + Environment.NewLine + x.ToString());
			}
			if (applicationObjects == null)
			{
				return null;
			}

			// Input is a Localized Map.
			// Localized Maps are pairs of locale names to text strings.
			Func<Dictionary<string, object>, Dictionary<String, string>> convertToLocalizedMap = (input) =>
			{
				Dictionary<String, string> returnValue = new Dictionary<string, string>();
				foreach (var kvp in input)
				{
					returnValue.Add(kvp.Key, Convert.ToString(kvp.Value));
				}
				return returnValue;
			};
			// Input is a Localized Image Map.
			// Localized Maps are pairs of locale names to URL strings to button images.
			Func<Dictionary<string, object>, CloudImage> convertToLocalizedImageMap = (input) =>
			{
				CloudImage returnValue = new CloudImage();
				string url = null;
				foreach (var kvp in input)
				{
					if (!string.IsNullOrWhiteSpace(kvp.Key))
					{
						url = kvp.Value as string;
						returnValue.Resources.Add(kvp.Key, new LocalizedImage() { Url = url != null ? url : string.Empty });
					}
				}
				return returnValue;
			};

			Dictionary<string, object> map = null;
			if (GetBoolFromWebApp("IsSingleKaasKiosk", false))
			{
				/*
				 * Remove all applications associated with another client ID.
				 * 
				 * If the application has no client ID associated, it will remain; an application with no client ID is 
				 * considered global (as in to everyone) for a standard KAAS kiosk.
				 * I don't see that setting either way to be harmful.
				 * We simply need to know how to remove all of the associated items.
				 */
				try
				{
					string kaasClientId = GetStringFromWebApp("SingleKaasClientId");

					for (int i = 0; i < applicationObjects.Applications.Count; i++)
					{
						var clientId = applicationObjects.Applications.ElementAt(i).Data.ClientId;
						if (!string.IsNullOrEmpty(clientId) && clientId.CompareTo(kaasClientId) != 0)
						{
							applicationObjects.Applications.RemoveAt(i);
							if (0 <= i) { i--; }
						}
					}
				}
				catch (Exception x)
				{
					Log.LogErr("ApplicationsTask.JsonToApplicationObjectCollection - Exception thrown during single kaas app removal" +
						" from collection.Applications collection." + Environment.NewLine + x.ToString());
				}

				if (applicationObjects.Applications.Count != 1)
				{
					Log.LogErr("ApplicationsTask.JsonToApplicationObjectCollection - Failed to remove all but the single kaas app" +
						" from from collection.Applications collection.");
				}
			}

			for (int i = 0; i < applicationObjects.Applications.Count; i++)
			{

				/*
				 * Get the title
				 */
				// The title is a Localized Map, as described elsewhere.
				map = FindDeserializedObject<Dictionary<string, object>>(json, new object[] { "feList", i, "title", "text" }, out var feList);
				if (map != null)
				{
					applicationObjects.Applications.ElementAt(i).Title.LocalizedStrings = convertToLocalizedMap(map);
				}

				/*
				 * Get the glyphs
				 */
				// The glyphs are Localized Image Maps, as described elsewhere.
				map = FindDeserializedObject<Dictionary<string, object>>(feList, new object[] { "feList", i, "glyph", "stateUri", "up" });
				if (map != null)
				{
					applicationObjects.Applications.ElementAt(i).Glyph.Images.Up = convertToLocalizedImageMap(map);
				}
				map = FindDeserializedObject<Dictionary<string, object>>(feList, new object[] { "feList", i, "glyph", "stateUri", "down" });
				if (map != null)
				{
					applicationObjects.Applications.ElementAt(i).Glyph.Images.Down = convertToLocalizedImageMap(map);
				}
				map = FindDeserializedObject<Dictionary<string, object>>(feList, new object[] { "feList", i, "glyph", "stateUri", "disabled" });
				if (map != null)
				{
					applicationObjects.Applications.ElementAt(i).Glyph.Images.Disabled = convertToLocalizedImageMap(map);
				}
				map = FindDeserializedObject<Dictionary<string, object>>(feList, new object[] { "feList", i, "glyph", "stateUri", "highlighted" });
				if (map != null)
				{
					applicationObjects.Applications.ElementAt(i).Glyph.Images.Highlighted = convertToLocalizedImageMap(map);
				}
			}
			return applicationObjects;
		}
		protected bool GetBoolFromWebApp(string attrName, bool defaultValue)
		{
			bool ret = defaultValue;
			if (Cfg.ValueExists("WebApp", attrName))
			{
				ret = Cfg.GetBool("WebApp", attrName);
			}
			return ret;
		}
		protected string GetStringFromWebApp(string attrName)
		{
			string ret = "";
			if (Cfg.ValueExists("WebApp", attrName))
			{
				ret = Cfg.GetString("WebApp", attrName);
			}
			return ret;
		}
		protected override void DoTask()
		{
			if (!this.IsEnabled)
			{
				this.Result = TaskResult.Disabled;
				return;
			}

			StringDownloadResponse response = DownloadJsonData();
			if (response == null)
			{
				Result = TaskResult.DownloadFailed;
				return;
			}
			if (response.Status != HttpStatusCode.OK || string.IsNullOrWhiteSpace(response.Body))
			{
				Result = TaskResult.DownloadFailed;
				StringBuilder sb = new StringBuilder();
				if (response.Status != HttpStatusCode.OK)
				{
					sb.AppendLine("ApplicationsTask.DoTask - the request for application data failed. No applications will be updated.");
				}
				else if (string.IsNullOrWhiteSpace(response.Body))
				{
					sb.AppendLine("ApplicationsTask.DoTask - the response body is null, empty, or whitespace. No applications will be updated.");
				}
				sb.AppendLine(string.Format("url: {0}", response.Url));
				sb.AppendLine(string.Format("status: {0}", response.Status));
				sb.AppendLine(string.Format("body: {0}", response.Body));
				Log.LogWarn(sb.ToString());
				return;
			}

			ApplicationObjectCollection applicationObjects = JsonToApplicationObjectCollection(response.Body);
			if (applicationObjects == null) {
				Result = TaskResult.Error;
				StringBuilder sb = new StringBuilder();
				sb.AppendLine("ApplicationsTask.DoTask - failed to get an ApplicationObjectCollection. No applications will be updated.");
				sb.AppendLine(string.Format("url: {0}", response.Url));
				sb.AppendLine(string.Format("status: {0}", response.Status));
				sb.AppendLine(string.Format("body: {0}", response.Body));
				Log.LogWarn(sb.ToString());
				return;
			}

			try
			{
				ApplicationsUpdater updater = new ApplicationsUpdater()
				{
					CfgKey = CfgKey,
					CurrentApplicationObjects = applicationObjects
				};
				updater.Update();
			}
			catch (Exception x)
			{
				Result = TaskResult.UnhandledException;
				Log.LogErr("DoTask - exception updating applications." + Environment.NewLine + x.ToString());
			}
		}
	}
}
