/*
 * Installs or uninstalls a downloaded application as a kiosk menu entry. Add first checks the
 * application's store list against a store ID built from the configured device number and country
 * code. It then downloads the menu-item images and stops if any of them failed. Otherwise it keys
 * the good images by language or button state and maps the title strings to text-database fields.
 * It then creates, in order, a removable menu, a web-app menu item attached to that menu, and a
 * root-menu item that launches it; each stage runs only if the previous one succeeded. Remove
 * rebuilds the same three objects by name and removes them.
 */
using Velneto.PM.ApplicationEditing;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Http;
using Velneto.RetailPlatform.Solrerio;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.SoftwareManifest;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Velneto.PM.CloudConfiguration.Tasks.Applications
{
    internal class ApplicationUpdate
    {
        /// <summary>
        /// Backing field for Log, created on first use.
        /// </summary>
        private ILoggingHelper _log;
        protected ILoggingHelper Log => this._log ?? (this._log = (ILoggingHelper)new LoggingHelper("KaasApplicationUpdate"));

        /// <summary>
        /// Returns null, after logging a warning, whenever the device number or the country code
        /// cannot be resolved, so callers may receive null.
        /// </summary>
        protected string RetailerStoreId
        {
            get
            {
                // Keeps only the numeric characters of the Knumber setting, so a value such as
                // "K-0123" becomes "0123"; a value with no digits yields an empty string and the
                // null path below.
                string str1 = new string(Cfg.GetString("RetailerSettingsValues\\Kiosk", "Knumber", string.Empty).Where<char>((Func<char, bool>)(c => char.IsNumber(c))).ToArray<char>());
                if (string.IsNullOrWhiteSpace(str1))
                {
                    this.Log.LogWarn("get_RetailerStoreId - the device ID was not found in configuration.");
                    return (string)null;
                }
                string key = Cfg.GetString("RetailerSettingsValues\\RetailerInfo", "CountryCode", (string)null);
                if (string.IsNullOrWhiteSpace(key))
                {
                    this.Log.LogWarn("get_RetailerStoreId - the country code was not found in configuration.");
                    return (string)null;
                }
                // A code that is not two characters long, such as "USA", is used as a key into the
                // CountryCodeMap section, and the mapped value must itself be exactly two
                // characters long.
                if (key.Length != 2)
                {
                    string str2 = key;
                    key = Cfg.GetString("CountryCodeMap", key, (string)null);
                    if (string.IsNullOrWhiteSpace(key) || key.Length != 2)
                    {
                        this.Log.LogWarn("get_RetailerStoreId - could not convert country code '{0}' into a two letter country code.", str2);
                        return (string)null;
                    }
                }
                // The digits and the two-letter code are combined by SolrerioDevice; the format of
                // the resulting ID is decided there.
                return new SolrerioDevice(str1, key).RetailerStoreID;
            }
        }

        /// <summary>
        /// A null or empty store list places no restriction on the application; otherwise the list
        /// must contain this device's store ID.
        /// </summary>
        protected bool ApplicationAllowedForThisStore
        {
            get
            {
                // Because || short-circuits, RetailerStoreId and its configuration reads are
                // evaluated only when the store list has at least one entry.
                return App.Data.StoreList == null || ((IEnumerable<string>)App.Data.StoreList).Count<string>() < 1 || App.Data.StoreList.Contains(this.RetailerStoreId);
            }
        }

        /// <summary>
        /// The application being added or removed; Add and Remove both read App.Data, so it must be
        /// set before either is called.
        /// </summary>
        public ApplicationObject App { get; set; }

        /// <summary>
        /// Read only by Remove, to decide whether the application's image files may be deleted.
        /// </summary>
        public ApplicationObjectCollection CurrentApplicationObjects { get; set; }

        /// <summary>
        /// Each stage sets flag, and a later stage runs only while flag is still true. If the final
        /// root-menu stage fails, a copy of the root menu taken just before that stage is written
        /// back.
        /// </summary>
        public virtual void Add()
        {
            if (!this.ApplicationAllowedForThisStore)
            {
                // RetailerStoreId is evaluated again here only for the message, which re-reads the
                // configuration.
                this.Log.LogWarn("Add - the application {0} is not allowed at this store (retailer store id: {1}).", (object)this.App.Data.ApplicationName, (object)this.RetailerStoreId);
            }
            else
            {
                // The root token depends on the system type: "gf" uses the bitmaps root and every
                // other value uses the buttons root, each followed by the media-size token.
                string str = (this.App.Data.SystemType == "gf" ? "{bitmaps-root}" : "{buttons-root}") + "\\{media-size}";
                // Images are requested under the base name "<ApplicationName>.MenuItem", so an
                // application named Foo asks for "Foo.MenuItem" files.
                IEnumerable<LocalizedImage> source1 = this.App.Glyph.Download(new FileName()
                {
                    FileNameBase = string.Format("{0}.MenuItem", (object)this.App.Data.ApplicationName),
                    PathRoot = str
                });
                // Lazy filter; the Count calls and the loop below each enumerate it again over
                // source1.
                IEnumerable<LocalizedImage> source2 = source1.Where<LocalizedImage>((Func<LocalizedImage, bool>)(l => !l.Response.IsSuccess));
                // A single failed download aborts the whole add. Nothing has been created at this
                // point, so no undo is needed.
                if (0 < source2.Count<LocalizedImage>())
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.AppendLine(string.Format("Add - {0} images failed to download. The application '{1}' will not be added to the MenuManager.", (object)source2.Count<LocalizedImage>(), (object)this.App.Data.ApplicationName));
                    foreach (LocalizedImage localizedImage in source2)
                        stringBuilder.AppendLine(localizedImage.Url);
                    this.Log.LogWarn(stringBuilder.ToString());
                }
                else
                {
                    IEnumerable<LocalizedImage> source3 = source1.Where<LocalizedImage>((Func<LocalizedImage, bool>)(l => l.Response.IsSuccess));
                    ImageFileNames imageFileNames = new ImageFileNames();
                    string key1 = (string)null;
                    // key1 is the key under which an image is stored. For "gf" only UP-state
                    // images are kept, keyed by language. For "wf" only "English - US" images are
                    // kept, keyed by upper-cased button state. Any other type falls back to the
                    // installed software type.
                    foreach (LocalizedImage localizedImage in source3)
                    {
                        key1 = (string)null;
                        if (this.App.Data.SystemType == "gf")
                        {
                            // The double negation keeps the image only when the upper-cased button
                            // state equals "UP".
                            if (!(localizedImage.DownloadFileName.ButtonState.ToUpper() != "UP"))
                                key1 = localizedImage.DownloadFileName.Language;
                            else
                                continue;
                        }
                        else if (this.App.Data.SystemType == "wf")
                        {
                            // Keeps only the "English - US" image of each button state.
                            if (!(localizedImage.DownloadFileName.Language != "English - US"))
                                key1 = localizedImage.DownloadFileName.ButtonState.ToUpper();
                            else
                                continue;
                        }
                        else
                        {
                            // In the fallback, "KPK+" is handled like "gf" and "KPK" like "wf".
                            this.Log.LogWarn("Add - the system type '{0}' is not defined. Attempting to treat the data in the context of the current system.", (object)this.App.Data.SystemType);
                            string kpkType = KpkSoftware.KpkType;
                            if (kpkType == "KPK+")
                            {
                                if (localizedImage.DownloadFileName.ButtonState.ToUpper() != "UP")
                                    continue;
                                key1 = localizedImage.DownloadFileName.Language;
                            }
                            else if (kpkType == "KPK")
                            {
                                if (localizedImage.DownloadFileName.Language != "English - US")
                                    continue;
                                key1 = localizedImage.DownloadFileName.ButtonState.ToUpper();
                            }
                            else
                            {
                                // Any other software type gives no usable key, so the image is
                                // skipped after a diagnostic warning.
                                StringBuilder stringBuilder = new StringBuilder();
                                stringBuilder.AppendLine("Add - failed to determine the system type for proper button handling.");
                                stringBuilder.AppendLine(string.Format("SOLRERIO provided system type: {0}", (object)this.App.Data.SystemType));
                                stringBuilder.AppendLine(string.Format("software version type: {0}", (object)kpkType));
                                this.Log.LogWarn(stringBuilder.ToString());
                                continue;
                            }
                        }
                        // key1 can still be null here when the chosen language or button state was
                        // itself null.
                        if (key1 == null)
                            this.Log.LogWarn("No button state or language found for this file '{0}'.", (object)localizedImage.DownloadFileName.QualifiedName);
                        else
                        {
                            this.Log.LogInfo("Add - file '{0}' was downloaded.", (object)localizedImage.DownloadFileName.QualifiedName);
                            // The first image for a key wins; later images with the same language
                            // or state are not added.
                            if (!((IEnumerable<string>)imageFileNames.Keys).Contains<string>(key1))
                                imageFileNames.Set(key1, localizedImage.DownloadFileName.TokenizedName, false);
                        }
                    }
                    // Each title entry is turned into a localized string whose field name comes
                    // from two configuration lookups.
                    List<LocalizedString> localizedStringList = (List<LocalizedString>)null;
                    if (this.App.Title.LocalizedStrings != null)
                    {
                        localizedStringList = this.App.Title.LocalizedStrings.Select<KeyValuePair<string, string>, LocalizedString>((Func<KeyValuePair<string, string>, LocalizedString>)(pair =>
                        {
                            // The title key selects a LanguageList\LangEnumLookupFromLCN\<key>
                            // section, whose Enum value defaults to ENGLISH_US. That enum is then
                            // looked up in LangLookupFromEnum to get the text-database field.
                            string key2 = Cfg.GetString("LanguageList\\LangEnumLookupFromLCN\\" + pair.Key, "Enum", "ENGLISH_US");
                            return new LocalizedString()
                            {
                                TextDatabaseField = Cfg.GetString("LanguageList\\LangLookupFromEnum", key2),
                                Text = pair.Value
                            };
                        })).ToList<LocalizedString>();
                    }
                    else
                    {
                        // An empty list keeps MenuItemText supplied with a list, so the button is
                        // created without text instead of failing.
                        localizedStringList = new List<LocalizedString>();
                        this.Log.LogWarn("Add - App.Title.LocalizedStrings is null. The application will not have any text displayed on the button.");
                    }
                    bool flag = true;
                    // The bracketed name, such as "[Foo]", is also rebuilt by Remove to find this
                    // menu again.
                    Menu menu = (Menu)null;
                    try
                    {
                        menu = new Menu()
                        {
                            IsRemovable = true,
                            Name = string.Format("[{0}]", (object)this.App.Data.ApplicationName)
                        };
                        // Create reports failure through its return value; a thrown exception is
                        // turned into the same false result below.
                        flag = menu.Create();
                    }
                    catch (Exception ex)
                    {
                        flag = false;
                        this.Log.LogErr("Add - failed to create the menu." + Environment.NewLine + ex.ToString());
                    }
                    WebAppMenuItem webAppMenuItem = (WebAppMenuItem)null;
                    // Read once and used only in the no-enabler branch, where it decides whether
                    // applications whose names contain "littlepix" stay enabled.
                    bool boolean = Cfg.GetBool("WebApp", "IsLittlePixApp", false);
                    // Lower-cased application name; it stays empty when the application data
                    // checked below is incomplete.
                    string str2 = "";
                    if (flag)
                    {
                        try
                        {
                            // Defaults to true, so an application without supported-product data
                            // still gets its menu item.
                            bool enableAppForThisBox = true;
                            string products = "";
                            // The configuration key is the prefix from WebAppUpdate followed by
                            // the application name.
                            webAppMenuItem = new WebAppMenuItem()
                            {
                                Name = this.App.Data.ApplicationName,
                                WebAppCfgKey = WebAppUpdate.WebAppCfgPrefix(this.App) + this.App.Data.ApplicationName
                            };
                            // Page-size and product checks run only when the name, the supported
                            // product list and CategoryToProductName are all present.
                            // CategoryToProductName is otherwise only logged.
                            if (this.App.Data != null && !string.IsNullOrEmpty(this.App.Data.ApplicationName) && (this.App.Data.SupportedProducts != null && !string.IsNullOrEmpty(this.App.Data.CategoryToProductName)))
                            {
                                str2 = this.App.Data.ApplicationName.ToLower();
                                this.Log.LogInfo("App.Data.ApplicationName: " + this.App.Data.ApplicationName + "\nApp.Data.CategoryToProductName: " + this.App.Data.CategoryToProductName);
                                List<string> supportedProducts = this.App.Data.SupportedProducts;
                                // Builds a comma-separated product list used only in log messages;
                                // for example ["a", "b"] gives "a, b".
                                if (0 < supportedProducts.Count)
                                {
                                    this.Log.LogInfo("supportedProducts.Count: " + supportedProducts.Count.ToString());
                                    foreach (string str3 in supportedProducts)
                                    {
                                        if (!string.IsNullOrEmpty(products))
                                            products += ", ";
                                        this.Log.LogInfo("productId: " + str3);
                                        products += str3;
                                        this.Log.LogInfo("products: " + products);
                                    }
                                    this.Log.LogInfo(this.App.Data.ApplicationName + ", supported products: " + products);
                                }
                                // Used as a set of width classes, with the key and value always
                                // equal.
                                Dictionary<string, string> source4 = new Dictionary<string, string>();
                                foreach (string supportedProduct in supportedProducts)
                                {
                                    if (!string.IsNullOrEmpty(supportedProduct))
                                    {
                                        this.Log.LogInfo("productId:" + supportedProduct);
                                        double minWidth = 0.0;
                                        double minLength = 0.0;
                                        // Each product's minimum width selects one class: above
                                        // 8.0 gives "P", and exactly 8.0, 6.0 or 5.0 give "8", "6"
                                        // or "5". Any other width adds no class.
                                        ProductSupportMgr.Mgr.GetProductPageSizeRequirements(supportedProduct, out minWidth, out minLength);
                                        if (minWidth > 8.0 && !source4.ContainsKey("P"))
                                            source4.Add("P", "P");
                                        else if (minWidth == 8.0 && !source4.ContainsKey("8"))
                                            source4.Add("8", "8");
                                        else if (minWidth == 6.0 && !source4.ContainsKey("6"))
                                            source4.Add("6", "6");
                                        else if (minWidth == 5.0 && !source4.ContainsKey("5"))
                                            source4.Add("5", "5");
                                    }
                                    else
                                        this.Log.LogInfo("productId is NULL!");
                                }
                                // If at least one width class was found, a print enabler may be
                                // attached. If none was found, enabling instead depends on the
                                // product table lookup.
                                if (0 < source4.Count)
                                {
                                    this.Log.LogInfo("printerEnablersDict.Count is: " + source4.Count.ToString());
                                    // The class keys are sorted and joined with underscores. For
                                    // example, products with widths 8.0 and 6.0 give "6_8", which
                                    // maps to "KAAS8x6xLocalPrinting". A combination missing from
                                    // _printEnablers, such as "5_8", adds no configuration.
                                    List<string> list = source4.Keys.ToList<string>();
                                    list.Sort();
                                    string key = "";
                                    foreach (string str3 in list)
                                    {
                                        if (0 < key.Length)
                                            key += "_";
                                        key += str3;
                                    }
                                    if (this._printEnablers.ContainsKey(key))
                                    {
                                        string printEnabler = this._printEnablers[key];
                                        this.Log.LogInfo("Calling webAppMenuItem.AddConfig(App.Data.ApplicationName + \":Enablers\", enabler)");
                                        webAppMenuItem.AddConfig(this.App.Data.ApplicationName + ":Enablers", printEnabler);
                                    }
                                }
                                else
                                {
                                    // When no width class was found, the application is enabled
                                    // only if the product table has at least one enabled matching
                                    // product.
                                    enableAppForThisBox = this.IsKaasAppAllowedByProductID(supportedProducts);
                                    // Unless IsLittlePixApp is set, an application whose
                                    // lower-cased name contains "littlepix" is disabled even when
                                    // its products are allowed.
                                    if (!boolean && str2.Contains("littlepix"))
                                        enableAppForThisBox = false;
                                    this.Log.LogInfo("isKaasAppAllowedByProductID: " + enableAppForThisBox.ToString() + ", supportedProducts: " + products);
                                }
                            }
                            else
                                this.Log.LogInfo("App.Data.ApplicationName is NULL!");
                            // A disabled application sets flag to false, which also skips the
                            // root-menu stage.
                            if (enableAppForThisBox)
                            {
                                this.Log.LogInfo("isKaasAppAllowedByProductID: " + enableAppForThisBox.ToString());
                                ((MenuItem)webAppMenuItem).Menus.Add((IMenuInformation)new MenuInformation()
                                {
                                    Menu = (IMenu)menu
                                });
                                flag = ((MenuItem)webAppMenuItem).Create();
                            }
                            else
                            {
                                flag = false;
                                this.Log.LogInfo("Kaas application was NOT added to webAppMenuItem.");
                            }
                        }
                        catch (Exception ex)
                        {
                            flag = false;
                            this.Log.LogErr("Add - failed to create the menu item." + Environment.NewLine + ex.ToString());
                        }
                    }
                    // Stays null unless the menu and the web-app item both succeeded, so the
                    // restore below covers only a failure in the root-item stage.
                    IMenu menu2 = (IMenu)null;
                    if (flag)
                    {
                        // A copy of the root menu is taken before the new item is added, so it can
                        // be written back with Update.
                        menu2 = Menu.GetRootMenu().Copy();
                        try
                        {
                            // "gf" maps to KpkXl and "wf" to Kpk. Any other system type falls back
                            // to the software type ("KPK+" to KpkXl, "KPK" to Kpk), and anything
                            // else leaves the family Unknown.
                            SoftwareFamilyType softwareFamilyType = SoftwareFamilyType.Unknown;
                            if (!(this.App.Data.SystemType == "gf") && !(this.App.Data.SystemType == "wf"))
                            {
                                if (KpkSoftware.KpkType == "KPK+" || KpkSoftware.KpkType == "KPK")
                                    softwareFamilyType = KpkSoftware.KpkType == "KPK+" ? SoftwareFamilyType.KpkXl : SoftwareFamilyType.Kpk;
                            }
                            else
                                softwareFamilyType = this.App.Data.SystemType == "gf" ? SoftwareFamilyType.KpkXl : SoftwareFamilyType.Kpk;
                            // The button ID, such as "MenuItem.[Foo]", matches the ID that Remove
                            // rebuilds. Image files are kept when this button is removed.
                            MenuItemButton menuItemButton = new MenuItemButton()
                            {
                                ButtonId = string.Format("MenuItem.{0}", (object)menu.Name),
                                DeleteImageFilesOnRemove = false,
                                ImageFiles = imageFileNames,
                                SoftwareFamily = softwareFamilyType
                            };
                            MenuItemText menuItemText = new MenuItemText()
                            {
                                LocalizedStrings = localizedStringList,
                                MessageDescription = string.Format("MenuItem.{0}", (object)menu.Name)
                            };
                            // LaunchName ties the root item to the web-app item created above, and
                            // its Name matches the bracketed menu name.
                            MenuItem menuItem = new MenuItem()
                            {
                                Button = (IMenuItemButton)menuItemButton,
                                LaunchName = ((MenuItem)webAppMenuItem).Name,
                                Name = menu.Name,
                                Text = (IMenuItemText)menuItemText
                            };
                            // Scans the snapshot of root items so an item that is already listed
                            // is not added to the root menu a second time.
                            bool flag1 = false;
                            foreach (string item in menu2.Items)
                            {
                                if (item == menuItem.Name)
                                {
                                    flag1 = true;
                                    break;
                                }
                            }
                            // Position 0 places the new item first in the root menu.
                            if (!flag1)
                                menuItem.Menus.Add((IMenuInformation)new MenuInformation()
                                {
                                    Menu = (IMenu)Menu.GetRootMenu(),
                                    Position = new int?(0)
                                });
                            flag = menuItem.Create();
                        }
                        catch (Exception ex)
                        {
                            flag = false;
                            this.Log.LogErr("Add - failed to create the menu item." + Environment.NewLine + ex.ToString());
                        }
                    }
                    // Writes the pre-change copy back over the root menu; a failed write is only
                    // logged.
                    if (!flag && menu2 != null)
                    {
                        this.Log.LogInfo("Add - failed to create the menus and menu items. Restoring the root menu to its original state.");
                        if (!menu2.Update())
                            this.Log.LogWarn("Add - failed to restore the root menu '{0}' to its original state.", (object)menu2.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when at least one supported product has an enabled, case-insensitively
        /// equal row in ProductInfoCollection. It returns false for an empty list, when the
        /// business object is not a row collection, or on any exception, which is swallowed. The
        /// count of all matching rows affects only the log.
        /// </summary>
        private bool IsKaasAppAllowedByProductID(List<string> supportedProducts)
        {
            bool flag = false;
            if (0 < supportedProducts.Count)
            {
                try
                {
                    int num1 = 0;
                    int num2 = 0;
                    IBOFactory iboFactory = (IBOFactory)new BOFactory();
                    if (iboFactory != null)
                    {
                        // If the factory returns something other than a row collection, both
                        // counts stay zero and the result is false.
                        IRowCollection rowCollection = iboFactory.GetBO("ProductInfoCollection") as IRowCollection;
                        string filter1 = "";
                        if (rowCollection != null)
                        {
                            foreach (string productId in supportedProducts)
                            {
                                string lower = productId.ToLower();
                                // Single quotes are doubled so the identifier stays inside the
                                // filter's string literal; for example "a'b" becomes "a''b".
                                string escapedProductId = productId.Replace("'", "''");
                                if (!string.IsNullOrWhiteSpace(lower))
                                {
                                    filter1 = "ProductIdentifier like '" + escapedProductId + "' and IsEnabled = 1";
                                    foreach (IRow row in ((IRowCollectionBase)rowCollection).GetRows(true, filter1))
                                    {
                                        // Rows returned by the filter are counted only when their
                                        // identifier, lower-cased, equals the lower-cased product
                                        // ID.
                                        if (row.ContainsField("ProductIdentifier") && (row["ProductIdentifier"] as string).ToLower().CompareTo(lower) == 0)
                                            ++num1;
                                    }
                                }
                                // The same match without the IsEnabled condition counts rows
                                // whether or not they are enabled.
                                string filter2 = "ProductIdentifier like '" + escapedProductId + "'";
                                foreach (IRow row in ((IRowCollectionBase)rowCollection).GetRows(true, filter2))
                                {
                                    if (row.ContainsField("ProductIdentifier") && (row["ProductIdentifier"] as string).ToLower().CompareTo(lower) == 0)
                                        ++num2;
                                }
                            }
                        }
                        // This branch and the next both return true and differ only in what they
                        // log.
                        if (num1 == supportedProducts.Count)
                        {
                            flag = true;
                            this.Log.LogInfo("IsKaasAppAllowedByProductID - if (supported_count == supportedProducts.Count) -> supported_count: " + num1.ToString());
                        }
                        else if (num1 > 0)
                        {
                            flag = true;
                            this.Log.LogInfo("IsKaasAppAllowedByProductID - if (supported_count > 0) -> supported_count: " + num1.ToString());
                        }
                        else if (num2 > 0)
                            this.Log.LogInfo("IsKaasAppAllowedByProductID - if(unsupported_count > 0) -> unsupported_count: " + num2.ToString());
                    }
                    iboFactory = (IBOFactory)null;
                }
                catch (Exception)
                {
                }
            }
            return flag;
        }

        /// <summary>
        /// Rebuilds the web-app item, the root-menu item and the menu from the application name
        /// alone, and removes them in that order. The menu goes last, after the items attached to
        /// it.
        /// </summary>
        public virtual void Remove()
        {
            Menu menu = new Menu()
            {
                IsRemovable = true,
                Name = string.Format("[{0}]", (object)this.App.Data.ApplicationName)
            };
            // The web-app item is attached to the bracketed menu before removal, mirroring how Add
            // created it.
            WebAppMenuItem webAppMenuItem = new WebAppMenuItem()
            {
                Name = this.App.Data.ApplicationName
            };
            ((MenuItem)webAppMenuItem).Menus.Add((IMenuInformation)new MenuInformation()
            {
                Menu = (IMenu)menu
            });
            ((MenuItem)webAppMenuItem).Remove();
            // Image files are deleted only when CurrentApplicationObjects no longer contains this
            // application under the CompareApplicationInformation comparer. An application that is
            // still listed keeps its images.
            bool deleteImageFiles = !((IEnumerable<ApplicationObject>)this.CurrentApplicationObjects.Applications).Contains<ApplicationObject>(this.App, (IEqualityComparer<ApplicationObject>)new ApplicationsUpdater.CompareApplicationInformation());
            this.Log.LogInfo("In Remove().  deleteImageFiles = {0}", (object)deleteImageFiles.ToString());
            // The button ID matches the one Add built, such as "MenuItem.[Foo]". The family here
            // comes from the system type alone: "gf" gives KpkXl and anything else gives Kpk.
            MenuItemButton menuItemButton = new MenuItemButton()
            {
                ButtonId = string.Format("MenuItem.[{0}]", (object)((MenuItem)webAppMenuItem).Name),
                DeleteImageFilesOnRemove = deleteImageFiles,
                SoftwareFamily = this.App.Data.SystemType == "gf" ? SoftwareFamilyType.KpkXl : SoftwareFamilyType.Kpk
            };
            MenuItemText menuItemText = new MenuItemText()
            {
                MessageDescription = string.Format("MenuItem.[{0}]", (object)((MenuItem)webAppMenuItem).Name)
            };
            new MenuItem()
            {
                Button = (IMenuItemButton)menuItemButton,
                LaunchName = ((MenuItem)webAppMenuItem).Name,
                Name = menu.Name,
                Text = (IMenuItemText)menuItemText
            }.Remove();
            menu.Remove();
        }

        /// <summary>
        /// Maps sorted, underscore-joined width-class keys to enabler names. Only the ten
        /// combinations listed here attach an enabler.
        /// </summary>
        private Dictionary<string, string> _printEnablers = new Dictionary<string, string>()
    {
      {
        "5",
        "KAAS5xLocalPrinting"
      },
      {
        "6",
        "KAAS6xLocalPrinting"
      },
      {
        "8",
        "KAAS8xLocalPrinting"
      },
      {
        "P",
        "KAASPosterLocalPrinting"
      },
      {
        "5_6",
        "KAAS6x5xLocalPrinting"
      },
      {
        "6_8",
        "KAAS8x6xLocalPrinting"
      },
      {
        "8_P",
        "KAASPoster8xLocalPrinting"
      },
      {
        "5_6_8",
        "KAAS8x6x5xLocalPrinting"
      },
      {
        "6_8_P",
        "KAASPoster8x6xLocalPrinting"
      },
      {
        "5_6_8_P",
        "KAASPoster8x6x5xLocalPrinting"
      }
    };
    }
}
