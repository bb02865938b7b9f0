using System;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.BusinessObjects;
using ROX;

namespace Velneto.RetailPlatform.Input
{
    [Serializable]
    public class GenericFileSource : Source, IGenericFileSource
    {
        /// <summary>
        /// Construction
        /// </summary>
        public GenericFileSource() : base()
        {
        }

        /// <summary>
        /// Construction
        /// </summary>
        public GenericFileSource(string sourceFileName) : base(sourceFileName)
        {
        }



        /// <summary>
        /// TypeOfSource inplementation
        /// </summary>
        public override string TypeOfSource
        {
            get
            {
                return "GenericFileSource";
            }
        }

        /// <summary>
        /// impl of virt function
        /// </summary>
        public override ROX.SourceType ROXTypeOfSource
        {
            get
            {
                return ROX.SourceType.File;
            }
        }

        /// <summary>
        /// impl of HASA function
        /// </summary>
        protected override string GetFactoryID()
        {
           return "GenericFileSource" ;
        }

        /// <summary>
        /// Override
        /// </summary>
        protected override string GetFileExtension()
        {
            return null ;
        }

        /// <summary>
        /// impl of HASA function
        /// </summary>
        protected override bool GetSuppliesChain()
        {
            return false;
        }

        /// <summary>
        /// impl of HASA function
        /// </summary>
        protected override string GetImageObjectDbKey(uint maxSize) {
            string dbKey;
            int smallIconSize = Cfg.GetInt("InputSourceSettingsPrivate\\GenericFileSource", "InputSourceSmallIconSize");
            if (maxSize <= smallIconSize) {
                dbKey = Cfg.GetString("InputSourceSettingsPrivate\\GenericFileSource", "InputSourceIconKeySmall");
            }
            else {
                dbKey = Cfg.GetString("InputSourceSettingsPrivate\\GenericFileSource", "InputSourceIconKeyLarge");
            }
            return dbKey;
        }

        /// <summary>
        /// this method need only be overriden in the classes which SupplyChain() returns true
        /// </summary>
        protected override ITransform GetTransformChain(string colorSpace, ImageSize res, string editExclusions)
        {
            throw new NotImplementedException("GenericFileSource implements IRenderable.GetImage instead of IRenderable.GetChain");
        }
    }

}
