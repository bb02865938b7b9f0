using System;
using System.Collections;
using Velneto.RetailPlatform.Config;

namespace Velneto.DPS.AppObjects
{
    /// <summary>
    /// helper class to sort filmstrip order based on olb logic
    /// </summary>
    public class FrameNumberOrderer
    {
        private const string _CFG_FRAME_NUMBERS_PATH = "FrameNumbers";
        private const string _CFG_FRAME_NUMBERS_VALUE = "FrameNumbers";
        private const int _INVALID_INDEX = -1;
        private readonly string[] _strFrameNumbers;
        private readonly ArrayList _frameNumbers;
        private ArrayList _framesToSort = new ArrayList();

        public FrameNumberOrderer()
        {
            string cfgRollByRole = null;

            if (Cfg.ValueExists(_CFG_FRAME_NUMBERS_PATH, _CFG_FRAME_NUMBERS_VALUE))
            {
                cfgRollByRole = Cfg.GetString(_CFG_FRAME_NUMBERS_PATH, _CFG_FRAME_NUMBERS_VALUE);
                _strFrameNumbers = cfgRollByRole.Split(',');
            }
            else
            {
                _strFrameNumbers = new[]
                                       {
                                           "XX", "XXA", "X", "XA",
                                           "00", "00A", "0", "0A",
                                           "1", "1A", "2", "2A", "3", "3A", "4", "4A", "5", "5A", 
                                           "6", "6A", "7", "7A", "8", "8A", "9", "9A", "10", "10A",
                                           "11", "11A", "12", "12A", "13", "13A", "14", "14A", "15", 
                                           "15A", "16", "16A", "17", "17A", "18", "18A", "19", "19A", 
                                           "20", "20A", "21", "21A", "22", "22A", "23", "23A", "24", 
                                           "24A", "25", "25A", "26", "26A", "27", "27A", "28", "28A", 
                                           "29", "29A", "30", "30A", "31", "31A", "32", "32A", "33",
                                           "33A", "34", "34A", "35", "35A", "36", "36A", "37", "37A", 
                                           "38", "38A", "39", "39A", "40", "40A", "E"
                                       };
            }

            _frameNumbers = new ArrayList(_strFrameNumbers);
        }

        /// <summary>
        /// Adds a roll to the set of framesToSort and puts it in the correct
        /// location for sorted output.
        /// </summary>
        /// <returns> true if the AddFrameNumber was successful. </returns>
        public bool AddFrameNumber(string frameNumber)
        {
            if (null == frameNumber ||
                false == _frameNumbers.Contains(frameNumber) ||
                true == _framesToSort.Contains(frameNumber))
            {
                return false;
            }

            if (0 == _framesToSort.Count)
            {
                _framesToSort.Add(frameNumber);
                return true;
            }

            int rollIndex = GetRollIndex(frameNumber);
            if (_INVALID_INDEX == rollIndex)
            {
                return false;
            }

            foreach (string currentRoll in _framesToSort)
            {
                int currentRollIndex = GetRollIndex(currentRoll);
                if (_INVALID_INDEX == currentRollIndex)
                {
                    return false;
                }

                if (rollIndex <= currentRollIndex)
                {
                    int insertionIndex = GetFramesToSortIndex(currentRoll);
                    _framesToSort.Insert(insertionIndex, frameNumber);
                    return true;
                }
            }

            _framesToSort.Add(frameNumber);
            return true;
        }

        /// <summary>
        /// Resets the roll sorter object to it's ready to use state, if the previous output
        /// has been used.
        /// </summary>
        public void Clear()
        {
            _framesToSort.Clear();
        }

        /// <summary>
        /// Returns an array of strings in the sorted order based on the order rule.
        /// </summary>
        public string[] SortedFrameNumbers
        {
            get
            {
                if (0 <= _framesToSort.Count)
                {
                    return (string[]) _framesToSort.ToArray(typeof (String));
                }

                return null;
            }
        }

        /// <summary>
        /// Returns an array of strings of the valid roll numbers.
        /// </summary>
        public string[] ValidFrameNumbers
        {
            get
            {
                if (0 <= _frameNumbers.Count)
                {
                    return (string[]) _frameNumbers.ToArray(typeof (String));
                }

                return null;
            }
        }

        /// <summary>
        /// This method is an accessor to the index of the 
        /// given roll within _frameNumbers, to make the calling
        /// logic more readable.
        /// </summary>
        /// <param name="frameNumber"></param>
        /// <returns> the roll's index. </returns>
        private int GetRollIndex(string frameNumber)
        {
            if ((null == frameNumber) ||
                false == _frameNumbers.Contains(frameNumber))
            {
                return _INVALID_INDEX;
            }

            int index = 0;
            foreach (string currentRoll in _frameNumbers)
            {
                if (0 == String.Compare(frameNumber, currentRoll, true))
                {
                    return index;
                }
                index++;
            }
            return index;
        }

        /// <summary>
        /// This method is an accessor to the index of the 
        /// given roll within _framesToSort, to make the calling
        /// logic more readable.
        /// </summary>
        /// <param name="frameNumber"></param>
        /// <returns> the roll's index. </returns>
        private int GetFramesToSortIndex(string frameNumber)
        {
            if ((null == frameNumber) ||
                false == _framesToSort.Contains(frameNumber))
            {
                return _INVALID_INDEX;
            }

            int index = 0;
            foreach (string currentRoll in _framesToSort)
            {
                if (0 == String.Compare(frameNumber, currentRoll, true))
                {
                    return index;
                }
                index++;
            }
            return index;
        }
    }
}
