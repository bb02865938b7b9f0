/*
 * Builds a local file path for a downloaded image from a base name, an optional button state, a
 * language derived from the locale, and an extension looked up from the MIME type. TokenizedName
 * assembles the name and joins it to PathRoot, while QualifiedName and ToString pass that result
 * through PathAccessor.Qualify. Copy lets a caller vary one part, such as state or locale, without
 * changing the original.
 */
using Velneto.RetailPlatform.Config;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;

namespace Velneto.PM.CloudConfiguration.Tasks.Applications
{
    [DataContract]
    internal class FileName
    {
        [DataMember]
        public string FileNameBase { get; set; }

        [DataMember]
        public string PathRoot { get; set; }

        [DataMember]
        public string ButtonState { get; set; }

        /// <summary>
        /// The getter is readable only inside this class and its subclasses, so Copy can read it
        /// while outside code sees the locale only through Language.
        /// </summary>
        [DataMember]
        public string Locale { protected get; set; }

        [IgnoreDataMember]
        public string Language
        {
            get
            {
                // A blank locale yields an empty Language, which TokenizedName then leaves out.
                if (string.IsNullOrWhiteSpace(this.Locale))
                    return string.Empty;
                // Two lookups: the locale selects a language enum key under LanguageList, and that
                // key selects the language name.
                string key = Cfg.GetString("LanguageList\\LangEnumLookupFromLCN\\" + this.Locale, "Enum", "ENGLISH_US");
                return Cfg.GetString("LanguageList\\LangLookupFromEnum", key);
            }
        }

        [DataMember]
        public string MimeType { get; set; }

        [IgnoreDataMember]
        public string TokenizedName
        {
            get
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(this.FileNameBase);
                if (!string.IsNullOrWhiteSpace(this.ButtonState))
                {
                    stringBuilder.Append("-");
                    stringBuilder.Append(this.ButtonState);
                }
                if (!string.IsNullOrWhiteSpace(this.Language))
                {
                    stringBuilder.Append("-");
                    stringBuilder.Append(this.Language);
                }
                if (!string.IsNullOrWhiteSpace(this.MimeType))
                {
                    // TrimStart lets a configured extension be stored with or without a leading
                    // dot; a MIME type with no mapping adds no extension.
                    string extension = Cfg.GetString("MimeTypes\\mimetype_to_extension", this.MimeType, string.Empty).TrimStart('.');
                    if (!string.IsNullOrWhiteSpace(extension))
                    {
                        stringBuilder.Append(".");
                        stringBuilder.Append(extension);
                    }
                }
                string fileName = stringBuilder.ToString();
                // Invalid file-name characters, path separators included, are replaced before
                // joining, so only PathRoot can add directories. For example, base "home", state
                // "on", language "English" and extension "png" give "home-on-English.png" under
                // PathRoot.
                Array.ForEach<char>(Path.GetInvalidFileNameChars(), (Action<char>)(c => { fileName = fileName.Replace(c, '_'); }));
                return Path.Combine(this.PathRoot, fileName);
            }
        }

        [IgnoreDataMember]
        public string QualifiedName => PathAccessor.Qualify(this.TokenizedName);

        public FileName Copy()
        {
            return new FileName()
            {
                ButtonState = this.ButtonState,
                FileNameBase = this.FileNameBase,
                Locale = this.Locale,
                MimeType = this.MimeType,
                PathRoot = this.PathRoot
            };
        }

        public override string ToString() => this.QualifiedName;
    }
}
