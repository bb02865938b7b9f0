using System.Collections.Generic;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// user supplied text specific interface
    /// </summary>
    public interface IUserSuppliedTextHelper
    {
        /// <summary/>
        void Initialize();

        /// <summary/>
        bool HasTextLabel(string label);

        /// <summary/>
        bool HasUserSuppliedText { get; }
        /// <summary/>
        int NumUserSuppliedText { get; }
        /// <summary/>
        List<string> UserSuppliedTextLabels { get; }

        /// <summary/>
        bool SetUserSuppliedTextValue(string label, string val);
        /// <summary/>
        string GetUserSuppliedTextValue(string label);
        /// <summary/>
        ITextBox GetUserSuppliedTextBox(string label);
        /// <summary/>
        Imaging.Common.Roi GetUserSuppliedTextNonNormalizedRoi(string label);

        /// <summary/>
        void GetUserSuppliedTextLabelsAndNormalizedRois(out List<string> userSuppliedTextLabels, out List<Imaging.Common.Roi> rois);
    }

 }
