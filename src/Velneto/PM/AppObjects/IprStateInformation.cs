/*
 * Keeps one state object per identifier in a static dictionary shared process-wide and creates
 * entries lazily on first lookup. Callers fetch entries through GetIprStateInformation, ask
 * whether any stored entry is logged in, or reset everything at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Velneto.PM.AppObjects
{
  public class IprStateInformation
  {
    public static String CurrentIprIdentifier { get; set; }
    public static String[] IprIdentifiers
    {
      get
      {
        // Returns a copy of the keys, so later additions do not change an array already handed
        // out.
        List<String> identifiers = new List<string>( _iprInformation.Keys );
        return identifiers.ToArray( );
      }
    }

    public static IprStateInformation GetIprStateInformation( String iprIdentifier )
    {
      // Null or empty identifiers yield null and create no entry, so callers must check the
      // result.
      if ( String.IsNullOrEmpty( iprIdentifier ) )
        return null;

      // An unknown identifier is not an error; it gets a fresh logged-out entry that later calls
      // return again.
      if ( !_iprInformation.ContainsKey( iprIdentifier ) )
      {
        _iprInformation[ iprIdentifier ] = new IprStateInformation( );
        _iprInformation[ iprIdentifier ]._iprIdentifier = iprIdentifier;
      }

      return _iprInformation[ iprIdentifier ];
    }

    public static bool AnyLoggedIn( )
    {
      bool result = false;
      // Yields false when no entries exist and stops at the first logged-in one.
      foreach( String iprIdentifier in IprIdentifiers )
      {
        if ( IprStateInformation.GetIprStateInformation( iprIdentifier ).IsLoggedIn )
        {
          result = true;
          break;
        }
      }
      return result;
    }

    public static void ClearAllInformation( )
    {
      CurrentIprIdentifier = null;
      // Later lookups start over with fresh default entries.
      _iprInformation.Clear( );
    }

    /// <summary>
    /// Private, so instances come only from GetIprStateInformation, one per identifier.
    /// </summary>
    private IprStateInformation( )
    {
      IsLoggedIn = false;
      IsUsingContactPhotos = false;
      Contacts = null;
      HasNoPhotos = false;
      CurrentUserId = null;
    }

    private static Dictionary<String, IprStateInformation> _iprInformation = new Dictionary<string, IprStateInformation>( );
    private String _iprIdentifier;

    public bool IsLoggedIn { get; set; }
    public Velneto.RetailPlatform.Device.IPR.IContact[] Contacts { get; set; }
    public bool IsUsingContactPhotos { get; set; }
    public bool HasNoPhotos { get; set; }
    public String CurrentUserId { get; set; }
  }
}
