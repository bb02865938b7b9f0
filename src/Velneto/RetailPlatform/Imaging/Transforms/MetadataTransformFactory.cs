using System;
using System.Collections;   // For "ArrayList" class
using System.Text;
using System.Threading;
using IMXNOPOPERATIONCTRLLib;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.Transforms;



namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// Transform factory that writes metadata, read from the config file, to the transforms it creates.
	/// </summary>
	public class MetaDataTransformFactory : SimpleTransformFactory
	{
		private static bool mMetaDataRegistryLoaded = false;
		private static Lock mMetaDataRegistryLoadLock = new Lock();
		private ArrayList mPiecesOfData = new ArrayList();
		/// <summary>
		/// Constructor.
		/// </summary>
		public MetaDataTransformFactory()
		{
		}
		/// <summary>
		/// Reads the metadata tags and values from the config file.
		/// </summary>
		public override void Init(String label)
		{
			// Call base class
			base.Init(label);

			// Setup keypath
			string keyPath = "Transforms\\" + label + "\\Setup";

			// Read our specialized config values
			string[] sValueNames = Cfg.GetSubKeyNames(keyPath);
			
			keyPath += "\\";
			for(int i = 0; i < sValueNames.Length; i++)
			{
				string unitKeyName = keyPath + sValueNames[i];
				string tag = Cfg.GetString(unitKeyName, "MetaDataTag");
				string dataType = Cfg.GetString(unitKeyName, "DataType");
				object metaData = null;

				// Branch according to data type
				if (dataType == "string")
				{
					metaData = Cfg.GetString(unitKeyName, "MetaDataValue");
				}
				else if (dataType == "int")
				{
					metaData = Cfg.GetInt(unitKeyName, "MetaDataValue");
				}
				else if (dataType == "byte")
				{
					metaData = (byte)Cfg.GetInt(unitKeyName, "MetaDataValue");
				}
				else if (dataType == "short")
				{
					metaData = (short)Cfg.GetInt(unitKeyName, "MetaDataValue");
				}
				else if (dataType == "float")
				{
					metaData = Cfg.GetFloat(unitKeyName, "MetaDataValue");
				}
				else if (dataType == "double")
				{
					metaData = Cfg.GetDouble(unitKeyName, "MetaDataValue");
				}
				else if (dataType == "bool")
				{
					metaData = Cfg.GetBool(unitKeyName, "MetaDataValue");
				}
				else if (dataType == "byteArray")
				{
					// Convert a comma-delimited string of decimal values into a byte array
					string tmpStr = Cfg.GetString(unitKeyName, "MetaDataValue");
					string[] strValues = tmpStr.Split( new char[] {','} );
					byte[] byteValues = new byte[ strValues.Length ];
					int index;
					for ( index = 0; index < strValues.Length; index ++)
					{
						byteValues[index] = Byte.Parse(strValues[index]);
					}

					metaData = byteValues;
				}
				else
				{
					throw new Exception("Config value \"" + unitKeyName + "\" DataType is \"" + dataType + "\", which is not currently supported by MetaDataTransformFactory");
				}

				// Add it to our 'description' array of things to do to our transforms
				this.mPiecesOfData.Add( new PieceOfData(tag, metaData) );
			}
		}
		/// <summary>
		/// Create a new transform and write the configured metadata to it.
		/// Loads the metadata registry the first time it is called.
		/// </summary>
		/// <returns>
		/// A new transform of the kind specific to this transform factory class.
		/// </returns>
		protected override object CreateNewTransform()
		{
			// Call base factory class
			object transform = base.CreateNewTransform();
			if (transform == null)
			{
				return null;
			}

			// Need to cast to the interface we need
			IEKCMetaDataWrite metaDataWriteXform = (IEKCMetaDataWrite)transform;
			
			// Load our global metadata registry, if not done yet
			if (!MetaDataTransformFactory.mMetaDataRegistryLoaded)
			{
				lock (MetaDataTransformFactory.mMetaDataRegistryLoadLock)
				{
					// We could have passed other thread ahead of us into the "lock" code above, so now re-check in the lock 
					if (!MetaDataTransformFactory.mMetaDataRegistryLoaded)
					{
						metaDataWriteXform.LoadMetaDataRegistryFile("", TALNORIO_MMA_DUPLICATE_ENTRY_MODE.TALNORIO_MMA_SKIP_DUPLICATES);
						MetaDataTransformFactory.mMetaDataRegistryLoaded = true;
					}
				}
			}

			// Set per-transform values
			foreach (PieceOfData pie in mPiecesOfData)
			{
				pie.SetupXform(metaDataWriteXform);
			}			
			
			return transform;
		}

		/// <summary>
		/// Helper class
		/// </summary>
		private class Lock
		{
			public Lock()
			{
			}
		}
		/// <summary>
		/// Helper class to store tag/value pairs.
		/// </summary>
		private class PieceOfData
		{
			private string mMetaDataTag;
			private object mMetaDataValue;

			public PieceOfData(string tag, object val)
			{
				mMetaDataTag = tag;
				mMetaDataValue = val;
			}
			public void SetupXform(IEKCMetaDataWrite xform)
			{
				// Per-transform values
				xform.SetMetaData( mMetaDataTag, mMetaDataValue);
			}			
		}
	}
}
