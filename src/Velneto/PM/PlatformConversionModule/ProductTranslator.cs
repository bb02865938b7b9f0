/*
 * Builds a product enablement XML file from print-size settings read through RegistryAccessor.
 * Initialize resolves the file paths from the config document and loads a lookup table that maps
 * upper-cased G3 size names to G4 product strings, along with per-printer photo ID tables.
 * ConvertProducts then gathers the sizes for the first enabled lab printer and for the thermal
 * printers, translates each name through ProductLookup and PhotoIDLookup, and passes the groups to
 * SaveProductEnablement. Initialize only does work on its first successful call, so later config
 * documents do not change the paths or tables. ConvertProducts returns null on success and an
 * error document on failure.
 */
using System;
using System.Xml;
using System.Collections;
using System.IO;

namespace Velneto.PM.PlatformConversionModule
{
	/// <summary>
	/// Converts the enabled print sizes into the product enablement file.
	/// </summary>
	public class ProductTranslator
	{
		// Define Locations for Product Registry Keys

		public static readonly string LABENLARGEMENTPRODUCTS = "Setup\\PM2000\\Lab\\Batch\\Enlargement_Sizes";
		public static readonly string LABMINIPRODUCTS = "Setup\\PM2000\\Lab\\Batch\\MiniPrint_Sizes";
		
		public static readonly string THERMALENLARGEMENTPRODUCTS = "Setup\\PM2000\\BatchThermal\\Enlargement_Sizes";
		public static readonly string THERMALMINIPRODUCTS = "Setup\\PM2000\\BatchThermal\\MiniPrint_Sizes";


		/// <summary>
		/// None matches no case in PhotoIDLookup, so a lookup with it always yields "".
		/// </summary>
		public enum PhotoIDTypes {LargeFormatThermal, SmallFormatThermal, None}


		/// <summary>
		/// Created lazily by Instance and shared by all callers of that property.
		/// </summary>
		private static ProductTranslator productTrans = null;
		private static readonly ConversionSupport.Padlock padlock = new ConversionSupport.Padlock();

		public static string PRODUCT_ENABLEMENT_TAG = "ProductEnablement";

		public static bool _debug = false;

		/// <summary>
		/// Keys are upper-cased G3 names. When a name repeats in the LUT file, its first entry
		/// wins.
		/// </summary>
		private Hashtable G3toG4ProductLUT;
		/// <summary>
		/// Maps "SmallFormatThermal" or "LargeFormatThermal" to a table of layout name to G4
		/// product. It stays null when no printer table gets loaded.
		/// </summary>
		private Hashtable IDPhotoSizes;

		private bool m_Initialized = false;

		private string _LUTFilename = null;
		private string _productDestFilename = null;
		private string _productsEnabledTemplate = null;

		public ProductTranslator()
		{
		}

		/// <summary>
		/// The null check and the creation both run under the lock, so concurrent first calls get
		/// one instance.
		/// </summary>
		public static ProductTranslator Instance
		{
			get
			{
				lock(padlock)
				{
					if(productTrans == null)
					{
						productTrans = new ProductTranslator();
					}
				}
				return productTrans;
			}
		}

		/// <summary>
		/// If anything throws before the last step, m_Initialized stays false and a later call
		/// starts over.
		/// </summary>
		public void Initialize(XmlDocument configFile)
		{
			if(!m_Initialized)
			{
				_LUTFilename = Path.Combine(ConversionSupport.ConfigFind(configFile, "SourcePath"), ConversionSupport.ConfigFind(configFile, "G3TOG4ProductLUT"));
				if(_debug)
				{
					Console.WriteLine("Product LUT FileName is " + _LUTFilename);
				}
				// The LUT must be loaded before ProductLookup or PhotoIDLookup can return anything
				// but "".
				loadProductLUT();
				if(_debug)
				{
					Console.WriteLine("Product LUT Loaded Successfully");
				}
				_productsEnabledTemplate = Path.Combine(ConversionSupport.ConfigFind(configFile, "SourcePath"), ConversionSupport.ConfigFind(configFile, "ProductsEnabledTemplate"));
				if(_debug)
				{
					Console.WriteLine("Product Enabled Template is " + _productsEnabledTemplate);
				}
				_productDestFilename = Path.Combine(ConversionSupport.ConfigFind(configFile, "TargetPath"), ConversionSupport.ConfigFind(configFile, "ProductsFilename"));
				if(_debug)
				{
					Console.WriteLine("Product Destination Template " + _productDestFilename);
				}
				m_Initialized = true;
			}
		}

		/// <summary>
		/// Matching ignores case because both the stored keys and the argument are upper-cased.
		/// Unknown names, or any call before the LUT is loaded, give "" and never null.
		/// </summary>
		public string ProductLookup(String G3productname)
		{
			if (G3toG4ProductLUT == null)
			{
				return "";
			}
			string g4productname = G3toG4ProductLUT[G3productname.ToUpper()] as string;
			if(g4productname != null)
			{
				return g4productname;
			}
			return "";
		}

		/// <summary>
		/// For example, SmallFormatThermal with "X" reads IDPhotoSizes["SmallFormatThermal"]["X"].
		/// A missing outer table, inner table or key gives "".
		/// </summary>
		public string PhotoIDLookup(string productEnum, PhotoIDTypes type)
		{
			string g4productID = "";
			Hashtable idproducts = null;
			if (IDPhotoSizes == null) return g4productID;
			switch (type)
			{
				case PhotoIDTypes.LargeFormatThermal:
					idproducts = IDPhotoSizes["LargeFormatThermal"] as Hashtable;
					break;
				case PhotoIDTypes.SmallFormatThermal:
					idproducts = IDPhotoSizes["SmallFormatThermal"] as Hashtable;
					break;
			}
			if (idproducts != null && productEnum != null)
			{
				string id = idproducts[productEnum] as string;
				if (id != null) g4productID = id;
			}
			return g4productID;
		}
		

		public XmlDocument ConvertProducts(XmlDocument configFile)
		{
			try
			{
				Initialize(configFile);
				if(_productDestFilename == null)
				{
					return ConversionSupport.createErrorDoc("Filename Not Defined", "The Product destination filename is not defined yet");
				}
				if(_LUTFilename == null)
				{
					return ConversionSupport.createErrorDoc("Filename Not Defined", "The Product LUT filename is not defined yet");
				}

				// Reads the existing destination file, if there is one, into XmlSupport's shared
				// cache using the ProductList element names.
				XmlSupport.Initialize(XmlSupport.FileTypes.ProductList, _productDestFilename);

				string[] subkeys;

				Hashtable productList = new Hashtable();

				String labEnvrt = null;

				// Lab Products
				if (EnablerListConverter.Instance.isPrinterEnabled(EnablerListConverter.PrinterType.Lab))
				{
					// Only the first enabled lab enabler is used. Its destination becomes the key
					// of the lab group.
					foreach(string printer in EnablerListConverter.Instance.getListOfLabEnablers())
					{
						if (EnablerListConverter.Instance.isEnabled(printer) == true)
						{
							labEnvrt = printer;
							break;
						}
					}
				}

				if (labEnvrt != null)
				{
					Hashtable lab = new Hashtable();
				
					// Lab Enlargement Sizes
					subkeys = RegistryAccessor.GetSubKeyNames(LABENLARGEMENTPRODUCTS);

					if (subkeys != null)
					{
						foreach (string key in subkeys)
						{

							// Only the values "0" or "1" are taken, and that string becomes the
							// product's enabled flag; any other value skips the size. Names that
							// translate to "" are dropped. The first entry for a product wins, so
							// an enlargement size outranks a mini print size that maps to the same
							// product.
							string enabled = RegistryAccessor.GetValue(Path.Combine(LABENLARGEMENTPRODUCTS, key), "ENLG_SIZE_ENABLED");
							if (enabled == "0" || enabled == "1")
							{
								string prod = RegistryAccessor.GetValue(Path.Combine(LABENLARGEMENTPRODUCTS, key), "ENLG_SIZE_NAME");
								string prodname = ProductLookup(prod);
								if (prodname != null && ! prodname.Equals(""))
								{
									if (lab.ContainsKey(prodname) == false)
									{
										lab.Add(prodname, enabled);
									}
								}
							}
						}
					}
					// Lab Mini Print sizes
					subkeys = RegistryAccessor.GetSubKeyNames(LABMINIPRODUCTS);

					if (subkeys != null)
					{
						foreach (string key in subkeys)
						{
							// Mini print sizes sit one level deeper: each subkey holds one further
							// subkey per size.
							string[] minikeys = RegistryAccessor.GetSubKeyNames(Path.Combine(LABMINIPRODUCTS, key));
							foreach(string minikey in minikeys)
							{
								string enable = RegistryAccessor.GetValue(Path.Combine(Path.Combine(LABMINIPRODUCTS, key), minikey), "ENLG_SIZE_ENABLED");
								if (enable == "0" || enable == "1")
								{
									string prod = ProductLookup(RegistryAccessor.GetValue(Path.Combine(Path.Combine(LABMINIPRODUCTS, key), minikey), "ENLG_SIZE_NAME"));
									if (prod != null && ! prod.Equals(""))
									{
										if (lab.ContainsKey(prod) == false)
										{
											lab.Add(prod, enable);
										}
									}
								}
							}
						}
					}

					// PhotoIDApp2 - Small Format Thermal
					string photoIDSize = RegistryAccessor.GetValue("Setup\\PM2000\\PhotoIDApp2", "DefaultLayout");
					// The lab's photo ID layout is translated through the small-format table and
					// is added as enabled ("1") unless the product is already listed.
					if (photoIDSize != null)
					{
						string labPhotoID = PhotoIDLookup(photoIDSize, PhotoIDTypes.SmallFormatThermal);
						if (!labPhotoID.Equals("") && lab.ContainsKey(labPhotoID) == false)
						{
							lab.Add(labPhotoID, "1");
						}
					}


					// An empty group is left out, so that destination gets no entry.
					if (lab.Count > 0)
					{
						productList.Add(EnablerListConverter.Instance.getDestination(labEnvrt), lab);
					}
				}
				// All thermal sizes go into one "Thermal" group when either thermal format is
				// enabled.
				bool smallFormatEnabled = EnablerListConverter.Instance.isPrinterEnabled(EnablerListConverter.PrinterType.SmallFormat);
				bool largeFormatEnabled = EnablerListConverter.Instance.isPrinterEnabled(EnablerListConverter.PrinterType.LargeFormat);
				if (smallFormatEnabled || largeFormatEnabled)
				{
					Hashtable thermal = new Hashtable();

					// Thermal Enlargement Sizes
					subkeys = RegistryAccessor.GetSubKeyNames(THERMALENLARGEMENTPRODUCTS);

					if (subkeys != null)
					{
						foreach (string key in subkeys)
						{

							string enabled = RegistryAccessor.GetValue(Path.Combine(THERMALENLARGEMENTPRODUCTS, key), "ENLG_SIZE_ENABLED");
							if (enabled == "0" || enabled == "1")
							{
								string prod = ProductLookup(RegistryAccessor.GetValue(Path.Combine(THERMALENLARGEMENTPRODUCTS, key), "ENLG_SIZE_NAME"));
								if (prod != null && !prod.Equals(""))
								{
									if (thermal.ContainsKey(prod) == false)
									{
										thermal.Add(prod, enabled);
									}
								}
							}
						}
					}
					// Thermal Mini Print sizes
					subkeys = RegistryAccessor.GetSubKeyNames(THERMALMINIPRODUCTS);

					if (subkeys != null)
					{
						foreach (string key in subkeys)
						{
							string[] minikeys = RegistryAccessor.GetSubKeyNames(Path.Combine(THERMALMINIPRODUCTS, key));
							foreach(string minikey in minikeys)
							{
								string enable = RegistryAccessor.GetValue(Path.Combine(Path.Combine(THERMALMINIPRODUCTS, key), minikey), "ENLG_SIZE_ENABLED");
								if (enable == "0" || enable == "1")
								{
									string prod = ProductLookup(RegistryAccessor.GetValue(Path.Combine(Path.Combine(THERMALMINIPRODUCTS, key), minikey), "ENLG_SIZE_NAME"));
									if (prod != null && !prod.Equals(""))
									{
										if (thermal.ContainsKey(prod) == false)
										{
											thermal.Add(prod, enable);
										}
									}
								}
							}
						}
					}

					// PhotoIDApp2 - Small Format Thermal

					string photoID = null;
					// Small format takes precedence. With both formats enabled, only DefaultLayout
					// is used, through the small-format table. DefaultLargeLayout is used only
					// when small format is disabled.
					if (smallFormatEnabled)
					{
						photoID = PhotoIDLookup(RegistryAccessor.GetValue("Setup\\PM2000\\PhotoIDApp2", "DefaultLayout"), PhotoIDTypes.SmallFormatThermal);
					}
					else
					{
						photoID = PhotoIDLookup(RegistryAccessor.GetValue("Setup\\PM2000\\PhotoIDApp2", "DefaultLargeLayout"), PhotoIDTypes.LargeFormatThermal);
					}

					if (photoID != null && !photoID.Equals("") && thermal.ContainsKey(photoID) == false)
					{
						thermal.Add(photoID, "1");
					}

					if (thermal.Count > 0)
					{
						productList.Add("Thermal", thermal);
					}
				}

				if(_debug)
				{
					Console.WriteLine("Saving the Products Enabled ...");
				}
				SaveProductEnablement(productList);
				if(_debug)
				{
					Console.WriteLine("Saved Successfully");
				}
				// Null signals success to the caller.
				return null;
			} 
			catch(Exception )
			{
				// Any exception, including one from saving, ends up here, and its details are
				// discarded.
				return ConversionSupport.createErrorDoc("Exception Thrown", "Exception Thrown in ConvertProducts.  Could not Save Products Enabled List.");
			}
		}


		/*
		 * Loads in the Lookup table which has the G3 Product Enum mapped to the G4 Product string.
		 */ 
		private void loadProductLUT() 
		{
			XmlDocument productLUT = null;
			G3toG4ProductLUT = new Hashtable();
			if(_debug)
			{
				Console.WriteLine("Trying to Load the LUT " + _LUTFilename);
			}
			if(LoadXMLDoc(_LUTFilename, ref productLUT))
			{
				if(_debug)
				{
					Console.WriteLine(_LUTFilename  + " was loaded successfully");
				}
				// Matches every Value element anywhere in the document. For example, <Value
				// Name="4x6">X</Value> becomes the entry "4X6" → "X". A Value element without a
				// Name attribute throws.
				String path = "//Value";

				XmlNodeList valueList = productLUT.SelectNodes(path);
				System.Collections.IEnumerator ie = valueList.GetEnumerator();
				
				while (ie.MoveNext())
				{
					XmlNode node = ie.Current as XmlNode;
					XmlAttributeCollection attColl = node.Attributes;

					if (!G3toG4ProductLUT.ContainsKey(attColl["Name"].InnerText.ToUpper()))
					{
						G3toG4ProductLUT.Add(attColl["Name"].InnerText.ToUpper(), node.InnerText);
					}
				}
				if(_debug)
				{
					Console.WriteLine("Populated the G3toG4ProductLUT successfully");
					Console.WriteLine("Loading the PhotoIDLUT ...");
				}
				// The small-format table comes from the first enabled small-format enabler or,
				// when small format is off but the lab is on, from the "6800" table. The
				// large-format table comes from the first enabled large-format enabler. An
				// exception here is absorbed, which can leave IDPhotoSizes partly or wholly unset
				// while the G3 table stays loaded.
				try{
					if(EnablerListConverter.Instance.isPrinterEnabled(EnablerListConverter.PrinterType.SmallFormat))
					{
						foreach(string printer in EnablerListConverter.Instance.getListOfSmallFormalThermalEnablers())
						{
							if (EnablerListConverter.Instance.isEnabled(printer) == true)
							{
								if (IDPhotoSizes == null) IDPhotoSizes = new Hashtable();
								// LoadPhotoIDProducts can return null, which stores null;
								// PhotoIDLookup then treats the table as missing.
								IDPhotoSizes["SmallFormatThermal"] = LoadPhotoIDProducts(productLUT, printer);
								break;
							}
						}
					} 
					else if(EnablerListConverter.Instance.isPrinterEnabled(EnablerListConverter.PrinterType.Lab))
					{
						if (IDPhotoSizes == null) IDPhotoSizes = new Hashtable();
						IDPhotoSizes["SmallFormatThermal"] = LoadPhotoIDProducts(productLUT, "6800");
					}
					foreach(string printer in EnablerListConverter.Instance.getListOfLargeFormatThermalEnablers())
					{
						if (EnablerListConverter.Instance.isEnabled(printer) == true)
						{
							if (IDPhotoSizes == null) IDPhotoSizes = new Hashtable();
							IDPhotoSizes["LargeFormatThermal"] = LoadPhotoIDProducts(productLUT, printer);
							break;
						}
					}
					Console.WriteLine("Done Loading the IDPhotoSizes");
				} catch (Exception)
				{
					if(_debug)
					{
						Console.WriteLine("Error trying to get Photo ID Sizes, none may be enabled");
					}
				}
			}
		}

		/// <summary>
		/// Looks under the root's Key named IDPhotoSizes for a child Key named after the printer,
		/// then maps each child's Name attribute to its text. Returns null when the printer key is
		/// missing or yields no entries. A missing IDPhotoSizes key throws, and the catch in
		/// loadProductLUT absorbs it.
		/// </summary>
		private Hashtable LoadPhotoIDProducts(XmlDocument prodLUT, string printer)
		{
			string printLookUp = "Key[@Name='" + printer + "']";

			XmlNode node = prodLUT.DocumentElement.SelectSingleNode("Key[@Name='IDPhotoSizes']").SelectSingleNode(printLookUp);
			if (node == null) return null;

			Hashtable ht = new Hashtable();
			foreach (XmlNode n in node.ChildNodes)
			{
				ht[n.Attributes["Name"].Value] = n.InnerText;
			}
			if (ht.Count == 0) return null;
			return ht;
		}

		/// <summary>
		/// Builds a new document with a ProductEnablement root. Products in the "Thermal" group are
		/// passed with no destination and "thermal" as the fifth argument. Products in other groups
		/// are passed with the group key as the destination. The enabled argument is true only for
		/// "1". Hashtable order is unspecified, so nodes are created in no fixed order.
		/// </summary>
		private void SaveProductEnablement(Hashtable productList)
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateElement(PRODUCT_ENABLEMENT_TAG));
			
			System.Collections.IDictionaryEnumerator printersIt = productList.GetEnumerator();
			
			while(printersIt.MoveNext())
			{
				Hashtable prods = printersIt.Value as Hashtable;
				System.Collections.IDictionaryEnumerator prodity = prods.GetEnumerator();
				
				while(prodity.MoveNext())
				{
					if (printersIt.Key.Equals("Thermal"))
					{
						ProductDestinationNodes.GetProductDestinationNode(doc, (string)prodity.Key, null, null, "thermal", prodity.Value.Equals("1"));
					}
					else
					{
						ProductDestinationNodes.GetProductDestinationNode(doc, (string)prodity.Key, (string)printersIt.Key, null, null, prodity.Value.Equals("1"));
					}
				}
			}
			// Writes to the destination path, replacing any file already there.
			doc.Save(this._productDestFilename);
		}


		/// <summary>
		/// Returns true only when filename is non-null, the file exists and it parses. For a
		/// non-null filename, doc is always replaced with a new document, even when loading fails.
		/// </summary>
		private bool LoadXMLDoc(string filename, ref XmlDocument doc)
		{
			if(filename == null)
				return false;

			doc = new XmlDocument();
			  
			if (System.IO.File.Exists(filename))
			{
				try
				{
					doc.Load(filename);				
				}
				catch (Exception)
				{
					return false;
				}
				return true;
			}

			return false;						
		}
	}




}
