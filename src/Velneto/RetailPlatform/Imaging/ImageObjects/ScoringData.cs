/*
 * Holds a capture date, an overall score and ten category scores for one image, plus the state an
 * IPersistentObject carries for saving and reloading. Scores change only through SetScores, which
 * sets them all at once and marks the object dirty. The store's OnSaved and OnLoaded callbacks
 * clear that flag. The record id and modification time are plain get/set properties with no logic
 * here.
 */
using System;
using Velneto.RetailPlatform.CommonDefs;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    [Serializable]
    public class ScoringData : IPersistentObject
    {
        /// <summary>
        /// Stays false until SetScores runs, so zero scores before then mean no data rather than a
        /// real zero score.
        /// </summary>
        private bool mIsScored = false; //the score data is available or not
        private long mDate;

        private double mScore;
        private double mEye;
        private double mSmile;
        private double mFace;
        private double mMoments;
        private double mPets;
        private double mLandscape;
        private double mCity;
        private double mFood;
        private double mDocument;
        private double mProduct;

        /// <summary>
        /// Excluded from serialization, so a deserialized instance starts with mDirty false.
        /// </summary>
        [NonSerialized]
        bool mDirty = false;
        
        private long mRecId; 
        private DateTime mModified; 

        public bool IsScored { get { return this.mIsScored; } }
        public long CaptureDate { get { return mDate; } }
        public double OverallScore { get { return mScore; } }
        public double EyeScore { get { return mEye; } }
        public double SmileScore { get { return mSmile; } }
        public double FaceScore { get { return mFace; } }
        public double MomentsScore { get { return mMoments; } }
        public double PetsScore { get { return mPets; } }
        public double LandscapeScore { get { return mLandscape; } }
        public double CityScore { get { return mCity; } }
        public double FoodScore { get { return mFood; } }
        public double DocumentScore { get { return mDocument; } }
        public double ProductScore { get { return mProduct; } }

        /// <summary>
        /// Overwrites every score together, since no single score can be set or cleared alone.
        /// LastModified is left unchanged.
        /// </summary>
        public void SetScores(long captureDate, double overallScore, double eye, double smile, double face, double moments, double pets, double landscape, double city, double food, double document, double product)
        {
            mIsScored = true;
            mDate = captureDate;

            mScore = overallScore;
            mEye = eye;
            mSmile = smile;
            mFace = face;
            mMoments = moments;
            mPets = pets;
            mLandscape = landscape;
            mCity = city;
            mFood = food;
            mDocument = document;
            mProduct = product;
            this.Dirty = true;
        }

        #region IPersistentObject Members

        public bool Dirty
        {
            get { return this.mDirty; }
            set { this.mDirty = value; }
        }

        public string StorageName
        {
            // Fixed storage name, the same for every instance.
            get { return "ScoringData"; }
        }

        public DateTime LastModified
        {
            get { return this.mModified; }
            set { this.mModified = value; }
        }

        public long DBRecordId
        {
            get { return this.mRecId; }
            set { this.mRecId = value; }
        }

        public void OnSaving(IObjectStore store, IObjectRecord record)
        {
            // Here you can update tags used by the storage system
        }
        public void OnSaved(IObjectStore store, IObjectRecord record)
        {
            Dirty = false;
        }

        public void OnLoaded(IObjectStore store, IObjectRecord record)
        {
            Dirty = false;
        }
        #endregion
    }
}
