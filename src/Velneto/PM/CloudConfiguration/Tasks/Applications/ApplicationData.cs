/*
 * Describes one application entry as a data contract, mapping each property to a fixed serialized
 * key such as "class", "store_list" or "nav_timeout" so the serializer reads and writes that
 * shape. It implements IApplicationWebApp and carries session URLs, a client id and key, and a
 * navigation timeout alongside store, layout and menu data. Only CategoryToProductName is computed
 * rather than stored, from ApplicationName.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Velneto.PM.CloudConfiguration.Tasks.Applications
{
    [DataContract]
    public class ApplicationData : IApplicationWebApp
    {
        public const string ApplicationTypeWebApp = "webapp";
        public const string ApplicationTypeLocal = "local";
        public const string KpkxlUiName = "gf";
        public const string KpkUiName = "wf";

        public ApplicationData() => this.MenuPosition = 0;

        [DataMember(Name = "class")]
        public string ApplicationType { get; set; }

        [DataMember(Name = "name")]
        public string ApplicationName { get; set; }

        [DataMember(Name = "id")]
        public string ApplicationId { get; set; }

        [DataMember(Name = "store_list")]
        public List<string> StoreList { get; set; }

        [DataMember(Name = "menu_position")]
        public int MenuPosition { get; set; }

        [DataMember(Name = "layout")]
        public string SystemType { get; set; }

        [DataMember(Name = "supported_products", Order = 1, IsRequired = false, EmitDefaultValue = false)]
        public List<string> SupportedProducts { get; set; }

        /// <summary>
        /// Derived on each read as "ProdCat_" plus ApplicationName with spaces turned to
        /// underscores, so "Photo Kiosk" gives "ProdCat_Photo_Kiosk", and a null or empty name
        /// gives "". The setter discards its value, so deserializing "CategoryToProduct" changes
        /// nothing. Because "" is not a string's default value, EmitDefaultValue=false still writes
        /// it.
        /// </summary>
        [DataMember(Name = "CategoryToProduct", Order = 1, IsRequired = false, EmitDefaultValue = false)]
        public string CategoryToProductName
        {
            get
            {
                string toProductName = "";
                if (!string.IsNullOrEmpty(this.ApplicationName))
                    toProductName = "ProdCat_" + this.ApplicationName.Replace(' ', '_');
                return toProductName;
            }
            set
            {
            }
        }

        [DataMember(Name = "client_id")]
        public string ClientId { get; set; }

        [DataMember(Name = "client_key")]
        public string ClientKey { get; set; }

        [DataMember(Name = "auth")]
        public string UrlAuth { get; set; }

        [DataMember(Name = "init_session")]
        public string UrlInit { get; set; }

        [DataMember(Name = "cancel_session")]
        public string UrlCancel { get; set; }

        [DataMember(Name = "nav_timeout")]
        public int WebNavigationTimeout { get; set; }

        [DataMember(Name = "external_scripting_object")]
        public string ExternalScriptingObject { get; set; }
    }
}
