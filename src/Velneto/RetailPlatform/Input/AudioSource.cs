using System;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using ROX;
using ConversionErrorType=Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType;

namespace Velneto.RetailPlatform.Input
{

    [Serializable]
    public class AudioSource : Source, IAudioSource
    {
        /// <summary>
        /// Construction
        /// </summary>
        public AudioSource() : base()
        {
        }

        /// <summary>
        /// Construction
        /// </summary>
        public AudioSource(string sourceFileName) : base(sourceFileName)
        {
        }

        /// <summary>
        /// TypeOfSource inplementation
        /// </summary>
        public override string TypeOfSource
        {
            get
            {
                return "AudioSource";
            }
        }

        /// <summary>
        /// impl of virt function
        /// </summary>
        public override ROX.SourceType ROXTypeOfSource
        {
            get
            {
                return ROX.SourceType.Audio;
            }
        }

        /// <summary>
        /// impl of HASA function
        /// </summary>
        protected override string GetFactoryID()
        {
           return "AudioSource" ;
        }

        /// <summary>
        /// impl of HASA function
        /// </summary>
        protected override string GetFileExtension()
        {
            return null;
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
            int smallIconSize = Cfg.GetInt("InputSourceSettingsPrivate\\AudioSource", "InputSourceSmallIconSize");
            if (maxSize <= smallIconSize) {
                dbKey = Cfg.GetString("InputSourceSettingsPrivate\\AudioSource", "InputSourceIconKeySmall");
            }
            else {
                dbKey = Cfg.GetString("InputSourceSettingsPrivate\\AudioSource", "InputSourceIconKeyLarge");
            }
            return dbKey;
        }

        /// <summary>
        /// this method need only be overriden in the classes which SupplyChain() returns true
        /// </summary>
        protected override ITransform GetTransformChain(string colorSpace, ImageSize res, string editExclusions)
        {
            throw new NotImplementedException("AudioSource implements IRenderable.GetImage instead of IRenderable.GetChain");
        }
    }
}
