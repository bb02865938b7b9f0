/*
 * Holds a pose vector's rotation and length together with lists of KfcRoi and FaceRoi regions,
 * exposed only through an explicit IImageAnalysis implementation. The constructor copies the
 * caller's list elements into lists this object owns and treats null as empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.Imaging.Common;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    [Serializable]
    public class ImageAnalysis : IImageAnalysis
    {
        private double _poseVectRotation;
        private double _poseVectLength;
        private List<KfcRoi> _kfcRio = new List<KfcRoi>();        
        private List<FaceRoi> _faceRoi = new List<FaceRoi>();	

        public ImageAnalysis(double poseVectRotation, double poseVectLength, List<KfcRoi> kfcRoi, List<FaceRoi> faceRoi)
        {
            _poseVectRotation = poseVectRotation;
            _poseVectLength = poseVectLength;
			// The elements are copied, so later changes to the caller's list do not reach this
			// object.
			if (kfcRoi != null && 0 < kfcRoi.Count)
			{
                _kfcRio.AddRange(kfcRoi);
			}
            if (faceRoi != null && 0 < faceRoi.Count)
            {
                this._faceRoi.AddRange(faceRoi);
            }
        }

        /// <summary>
        /// The nullable interface properties always have a value here, because the backing fields
        /// are plain doubles.
        /// </summary>
        double?    IImageAnalysis.PoseVectorRotation       { get { return _poseVectRotation; } }
        double?    IImageAnalysis.PoseVectorLength         { get { return _poseVectLength;   } }
        List<KfcRoi> IImageAnalysis.KfcList
        {
            // The internal list itself is returned, so callers can change this object's contents
            // through it.
            get { return _kfcRio; }
        }
        List<FaceRoi> IImageAnalysis.FacesList
        {
            get { return _faceRoi; }
        }
    }
}
