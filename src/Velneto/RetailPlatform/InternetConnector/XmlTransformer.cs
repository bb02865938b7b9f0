/*
 * Runs XSLT transforms and XPath lookups over XML strings and nodes, and reports failures by
 * logging and returning null, false or an empty array instead of throwing. TransformXML hands
 * stylesheets two shared helper objects as extension objects. One converts epoch and free-form
 * dates to sortable text, and the other splits file paths. A stylesheet calls them through
 * matching namespace URIs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Xsl;

namespace Velneto.RetailPlatform.InternetConnector
{
  public class XmlTransformer
  {
    /// <summary>
    /// Shared stateless helpers handed to every transform; stylesheets reach them only through the
    /// namespace URIs bound in TransformXML.
    /// </summary>
    private static DateTimeConverter _dtConverter = new DateTimeConverter();
    private static StringManipulation _strManipulator = new StringManipulation();

    /// <summary>
    /// Returns the transformed text, or null when the input or file name is empty or when the XML,
    /// the stylesheet load or the transform fails; callers treat null as no data.
    /// </summary>
    public static string TransformXML(string xml, string xsltFileName)
    {
      if (string.IsNullOrEmpty(xml))
      {
        Logger.LogWarning("XmlTransformer", "Transform", "the XML is null or empty, XmlDocument can't be created.");
        return null;
      }

      if (string.IsNullOrEmpty(xsltFileName))
      {
        Logger.LogWarning("XmlTransformer", "Transform", "the XSLT file name is null or empty, XmlDocument can't be created.");
        return null;
      }

      XmlDocument sourceXmlDoc = new XmlDocument();
      // With no resolver, LoadXml does not fetch external DTDs or entities.
      sourceXmlDoc.XmlResolver = null;

      try
      {
        sourceXmlDoc.LoadXml(xml);
      }
      catch (Exception ex)
      {
        Logger.LogError("XmlTransformer", "Transform", "exception loading the xml string into an XmlDocument, XmlDocument can't be created.{0}{0}{1}{0}{0}{2}", Environment.NewLine, xml, ex);
        return null;
      }

      XslCompiledTransform transform = new XslCompiledTransform();

      try
      {
        transform.Load(xsltFileName);
      }
      catch (Exception ex)
      {
        Logger.LogError("XmlTransformer", "Transform", "exception loading the XSLT file '{0}', XmlDocument can't be created.{1}{2}", xsltFileName, Environment.NewLine, ex);
        return null;
      }

      StringBuilder document = new StringBuilder();

      try
      {
        using (StringWriter textWriter = new StringWriter(document))
        {
          XsltArgumentList args = new XsltArgumentList();
          // A stylesheet must declare these exact strings as namespace URIs to call the helpers,
          // e.g. a prefix bound to the first string then calling FromUnixEpochToDateTime on a node
          // value.
          args.AddExtensionObject("Velneto.RetailPlatform.InternetConnector.XmlTransformer", _dtConverter);
          args.AddExtensionObject("Velneto.RetailPlatform.InternetConnector.XmlTransformer.Strings", _strManipulator); // PathGetFileName() PathGetParent()
          transform.Transform(sourceXmlDoc, args, textWriter);
        }
      }
      catch (Exception ex)
      {
        Logger.LogError("XmlTransformer", "Transform", "exception writing the transformed XML to a StringBuilder, XmlDocument can't be created.{0}{1}", Environment.NewLine, ex);
        return null;
      }

      return document.ToString();
    }

    /// <summary>
    /// The XPath is evaluated from the document element, and each match adds its InnerText; a load
    /// or XPath error gives an empty array.
    /// </summary>
    public static string[] GetMultipleNodesInnerText(string xml, string xpath)
    {
      XmlDocument xmlDoc = new XmlDocument();
      xmlDoc.XmlResolver = null;

      try
      {
        xmlDoc.LoadXml(xml);
      }
      catch (Exception ex)
      {
        Logger.LogError("XmlTransformer", "GetMultipleNodesInnerText", "exception loading '{0}' into an XML document.{1}{2}", xml, Environment.NewLine, ex);
        return new string[]{};
      }

      XmlNodeList xnl = null;

      try
      {
        xnl = xmlDoc.DocumentElement.SelectNodes(xpath);
      }
      catch (Exception ex)
      {
        Logger.LogError("XmlTransformer", "GetMultipleNodesInnerText", "exception selecting multiple nodes from '{0}' using xpath '{1}'.{2}{3}", xml, xpath, Environment.NewLine, ex);
        return new string[]{};
      }

      List<string> values = new List<string>();

      foreach (XmlNode node in xnl)
      {
        values.Add(node.InnerText);
      }

      return values.ToArray();
    }

    /// <summary>
    /// Returns null both when the XPath is invalid, which is logged, and when nothing matches.
    /// </summary>
    public static string GetSingleNodeInnerText(System.Xml.XmlNode sourceNode, string xpath)
    {
      XmlNode valueNode = null;

      try
      {
        valueNode = sourceNode.SelectSingleNode(xpath);
      }
      catch (Exception ex)
      {
        Logger.LogError("XmlTransformer", "GetSingleNodeInnerText", "exception selecting '{0}' from the node {1}.{2}{3}", xpath, sourceNode, Environment.NewLine, ex);
      }

      if (valueNode != null)
      {
        return valueNode.InnerText;
      }

      return null;
    }

    /// <summary>
    /// Returns false with time left at DateTime.MinValue when the node is missing or empty;
    /// otherwise it returns the result of DateTime.TryParse under current-culture rules.
    /// </summary>
    public static bool GetDateTime(System.Xml.XmlNode sourceNode, string xpath, out DateTime time)
    {
      time = DateTime.MinValue;

      string date = GetSingleNodeInnerText(sourceNode, xpath);

      if (string.IsNullOrEmpty(date)) { return false; }

      return DateTime.TryParse(date, out time);
    }

#region Helper classes for utility functions, see TransformXML()

    private class DateTimeConverter
    {
      /// <summary>
      /// Treats the input as milliseconds since the Unix epoch in UTC and prints it in the sortable
      /// "s" format, which drops fractions, e.g. "1500" gives one second past the epoch. Text that
      /// is not a long yields DateTime.MinValue in that format.
      /// </summary>
      public string FromUnixEpochToDateTime(string dateMilliseconds)
      {
        long dateMilliSeconds;

        string sampleDateTime = DateTime.MinValue.ToString("s");
        string dt = sampleDateTime;

        if (long.TryParse(dateMilliseconds, out dateMilliSeconds))
        {
          DateTime date = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(dateMilliSeconds);
          dt = date.ToString("s");
        }

        return dt;
      }

      /// <summary>
      /// Same as the method above but in whole seconds, e.g. "60" gives one minute past the epoch.
      /// </summary>
      public string FromUnixEpochSecondsToDateTime(string dateSeconds)
      {
        long dateSeconds1;

        string sampleDateTime = DateTime.MinValue.ToString("s");
        string dt = sampleDateTime;

        if (long.TryParse(dateSeconds, out dateSeconds1))
        {
          DateTime date = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(dateSeconds1);
          dt = date.ToString("s");
        }

        return dt;
      }

      /// <summary>
      /// Parses under current-culture rules and reprints in sortable form; unparseable text gives
      /// the sortable form of DateTime.MinValue.
      /// </summary>
      public string FromUnknownStringToDateTime(string unknownDateTimeString)
      {
        DateTime dateTime;

        string sampleDateTime = DateTime.MinValue.ToString("s");
        string dt = sampleDateTime;

        if (DateTime.TryParse(unknownDateTimeString, out dateTime))
        {
          dt = dateTime.ToString("s");
        }

        return dt;
      }
    }

    // PathGetFileName() PathGetParent()
    private class StringManipulation
    {
      /// <summary>
      /// Empty input gives an empty string; otherwise it returns the directory part with forward
      /// slashes, e.g. a\b\c.txt gives a/b.
      /// </summary>
      public string PathGetParent(string path)
      {
        if (string.IsNullOrEmpty(path)) { return string.Empty; }
        return System.IO.Path.GetDirectoryName(path).Replace('\\', '/');
      }

      public string PathGetFileName(string path)
      {
        if (string.IsNullOrEmpty(path)) { return string.Empty; }
        return System.IO.Path.GetFileName(path);
      }

      /// <summary>
      /// E.g. a\b\c.txt gives c; empty input gives an empty string.
      /// </summary>
      public string PathGetFileNameWithoutExtension(string path)
      {
        if (string.IsNullOrEmpty(path)) { return string.Empty; }
        return System.IO.Path.GetFileNameWithoutExtension(path);
      }
    }

#endregion
  }
}
