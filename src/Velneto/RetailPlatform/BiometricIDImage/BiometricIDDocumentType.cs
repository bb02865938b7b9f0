using System;
using System.Linq;
using System.Collections.Generic;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.BiometricIDImage
{
    /// <summary>
    /// Class supporting different countries and their country-specific standards such as 'Agebracket' in Biometric ID images.
    /// </summary>
    public class BiometricIDDocumentType
    {
        #region Memebrvariables
        private List<string> mAgeBrackets = new List<string>();
        [NonSerialized]
        private BOFactory mBOFactory;
        [NonSerialized]
        private IRowCollection mTranslationColl;
        #endregion

        #region Properties
        /// <summary>
        /// sets or gets the country code
        /// </summary>
        public string CountryCode { get; set; }

        /// <summary>
        /// sets or gets the localized country name
        /// </summary>
        public string LocalizedCountryName { get; set; }

        /// <summary>
        /// sets or gets the document type name
        /// </summary>
        public string DocumentType { get; set; }

        /// <summary>
        /// sets or gets the localized name
        /// </summary>
        public string LocalizedDocumentName { get; set; }

        /// <summary>
        /// sets or gets the document's photo size as shown to the user ("35 x 45 mm")
        /// </summary>
        public string DisplayPhotoSize { get; set; }

        /// <summary>
        /// Gets the age bracets for this document.
        /// </summary>
        public string[] AgeBrackets { get { return mAgeBrackets.ToArray(); } set { mAgeBrackets = new List<string>(value ?? new string[0]); } } // the setter lets a service client read the list
        #endregion

        #region Publicfunctions
        /// <summary>
        /// add an agebracket to this document.
        /// </summary>
        /// <param name="ageBracket">age bracket.</param>
        public void AddAgeBracket(string ageBracket)
        {
            mAgeBrackets.Add(ageBracket);
        }

        /// <summary>
        /// clone this object with selected language.
        /// </summary>
        /// <param name="language">language to localize from client</param>
        public BiometricIDDocumentType Clone( string language )
        {
            BiometricIDDocumentType doc = new BiometricIDDocumentType();
            LanguageCode languageCode;
            bool validlanugage = Enum.TryParse<LanguageCode>( language, out languageCode );
            doc.CountryCode = CountryCode;
            doc.LocalizedCountryName = validlanugage ? Translate( languageCode, doc.CountryCode ) : doc.CountryCode;
            doc.DocumentType = DocumentType;
            doc.DisplayPhotoSize = DisplayPhotoSize;
            doc.LocalizedDocumentName = validlanugage ? Translate( languageCode, doc.DocumentType ) : doc.DocumentType;
            doc.mAgeBrackets = new List<string>();
            foreach( string item in AgeBrackets )
            {
                doc.mAgeBrackets.Add( validlanugage ? Translate( languageCode, item ) : item );
            }

            return doc;
        }
        #endregion

        #region PrivateProperties
        /// <summary>
        /// the single bo factory object.
        /// </summary>
        private BOFactory BOFactory
        {
            get
            {
                if( mBOFactory == null )
                {
                    mBOFactory = new BOFactory();
                }

                return mBOFactory;
            }
        }

        /// <summary>
        /// Gets a shared translation collection object.
        /// </summary>
        private IRowCollection TranslationColl
        {
            get
            {
                try
                {
                    if( mTranslationColl == null )
                    {
                        mTranslationColl = BOFactory.GetBO( "TranslationCollection" ) as IRowCollection;
                    }
                }
                catch( Exception ex )
                {
                    throw new Exception( string.Format( "Exception while getting Translation collection from the BusinessObjects. => {0}", ex.ToString() ) );
                }

                return mTranslationColl;
            }
        }
        #endregion

        #region Privatefunctions
        /// <summary>
        /// Looks up a Translation for the given language and the given LookupKey in the DB.
        /// </summary>
        /// <param name="language"> The language to which the lookup has to be done.</param>
        /// <param name="key">The lookup key string. If Key is not in the TranslationCollection or if a null-string is given
        /// for key then the parameter key itself is returned. </param>
        private string Translate( LanguageCode language, string key )
        {
            string escapedKey = key == null ? null : key.Replace( "'", "''" );
            string filter = String.Format( "languagecode='{0}' AND lookupkey='{1}'", ( int )language, escapedKey );
            string value = key;
            IRow[] rows = TranslationColl.GetRows( true, filter );
            if( rows != null && rows.Length > 0 )
            {
                value = ( string )rows[ 0 ][ "text" ];
            }

            return value;
        }
        #endregion
    }
}
