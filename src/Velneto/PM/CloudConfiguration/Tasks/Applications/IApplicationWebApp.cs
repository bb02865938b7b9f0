namespace Velneto.PM.CloudConfiguration.Tasks.Applications
{
  /// <summary>
  /// Package delivery web apps are required to implement this interface.
  /// </summary>
  internal interface IApplicationWebApp
  {
    string ClientId { get; }
    string ClientKey { get; }

    string UrlAuth { get; }
    string UrlInit { get; }
    string UrlCancel { get; }

    int WebNavigationTimeout { get; }
    string ExternalScriptingObject { get; }
  }
}
