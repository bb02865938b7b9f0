namespace Velneto.RetailPlatform.CardReaderDevice
{
    /// <summary>
    /// Splits the data a magnetic card reader gives for a swipe into its tracks: track 1 between '%' and '?',
    /// track 2 between the first ';' and '?', track 3 between a second ';' (or '+') and '?'. A track the reader
    /// could not read comes as "E" and counts as not found.
    /// </summary>
    public class CardMagDataParser
    {
        private string[] tracks = new string[3];

        /// <summary>Forgets the tracks of the last swipe.</summary>
        public void Init()
        {
            tracks = new string[3];
        }

        /// <summary>The data of track 1, 2 or 3 of the last swipe (sentinels left out); empty when not found.</summary>
        public string getTrackData(int trackNum)
        {
            if (trackNum < 1 || trackNum > 3 || tracks[trackNum - 1] == null)
                return "";
            return tracks[trackNum - 1];
        }

        /// <summary>
        /// Takes the tracks out of a swipe's data.
        /// </summary>
        /// <param name="data">What the reader gave for the swipe.</param>
        /// <param name="cardType">The kind of card the customer said to swipe (the pay type setting).</param>
        /// <returns>ResultErrorCodes.SUCCESS when a track was read, else FAIL_UNSPECIFIED_ERROR.</returns>
        public int parseCardData(string data, int cardType)
        {
            Init();
            if (data == null)
                return ResultErrorCodes.FAIL_UNSPECIFIED_ERROR;

            int pos = 0;
            while (pos < data.Length)
            {
                char c = data[pos];
                int track;
                if (c == '%')
                    track = 0;
                else if (c == ';')
                    track = tracks[1] == null ? 1 : 2;
                else if (c == '+')
                    track = 2;
                else
                {
                    pos++;
                    continue;
                }
                int end = data.IndexOf('?', pos + 1);
                if (end < 0)
                    break;
                string content = data.Substring(pos + 1, end - pos - 1);
                tracks[track] = content == "E" ? "" : content;
                pos = end + 1;
            }

            if (getTrackData(1).Length == 0 && getTrackData(2).Length == 0 && getTrackData(3).Length == 0)
                return ResultErrorCodes.FAIL_UNSPECIFIED_ERROR;
            return ResultErrorCodes.SUCCESS;
        }

        /// <summary>
        /// True when the swipe was a bank (credit) card: track 1 of format code 'B', or a track 2 of an account
        /// number of 13 to 19 digits before the '=' separator.
        /// </summary>
        public bool isCreditCard()
        {
            string track1 = getTrackData(1);
            if (track1.Length > 0)
                return track1[0] == 'B';

            string track2 = getTrackData(2);
            int separator = track2.IndexOf('=');
            if (separator < 13 || separator > 19)
                return false;
            for (int i = 0; i < separator; i++)
                if (!char.IsDigit(track2[i]))
                    return false;
            return true;
        }
    }
}
