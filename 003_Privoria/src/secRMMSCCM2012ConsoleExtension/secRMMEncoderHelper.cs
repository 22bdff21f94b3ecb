using System;

namespace secRMMSCCM2012ConsoleExtension
{
    /// <summary>
    /// Keeps a policy property value inside the child configuration item's XML and its script string
    /// line: the characters that would break the XML, end the quoted value or split the line become
    /// XML character references. Encoder applies that twice, since the site parses the XML once and
    /// hands it back escaped; readers call Decoder once for each level.
    /// </summary>
    public static class secRMMEncoderHelper
    {
        #region Members
        // "&" comes first when encoding and last when decoding, so the references made for the
        // other characters are not touched again.
        private static readonly string[,] m_stringArrayReplacements = new string[,]
        {
            { "&", "&amp;" },
            { "<", "&lt;" },
            { ">", "&gt;" },
            { "\"", "&quot;" },
            { "'", "&apos;" },
            { "\\", "&#92;" },
            { "\r", "&#13;" },
            { "\n", "&#10;" },
        };
        #endregion

        #region Public functions
        /// <summary>
        /// Every key is encoded the same way; the key and caller only name the value.
        /// </summary>
        public static string Encoder(string stringKey_in, string stringValue_in, string stringCaller_in)
        {
            // Example: a"b becomes a&amp;quot;b.
            return Escape(Escape(stringValue_in));
        }

        /// <summary>
        /// Undoes one level of Encoder; a value without references comes back unchanged.
        /// </summary>
        public static string Decoder(string stringKey_in, string stringValue_in, string stringCaller_in)
        {
            string stringRet = stringValue_in;
            if (!String.IsNullOrEmpty(stringRet))
            {
                for (int intIndex = m_stringArrayReplacements.GetLength(0) - 1; intIndex >= 0; intIndex--)
                {
                    stringRet = stringRet.Replace(m_stringArrayReplacements[intIndex, 1], m_stringArrayReplacements[intIndex, 0]);
                }
            }
            return (stringRet);
        }
        #endregion

        #region Private functions
        private static string Escape(string stringValue_in)
        {
            string stringRet = stringValue_in;
            if (!String.IsNullOrEmpty(stringRet))
            {
                for (int intIndex = 0; intIndex < m_stringArrayReplacements.GetLength(0); intIndex++)
                {
                    stringRet = stringRet.Replace(m_stringArrayReplacements[intIndex, 0], m_stringArrayReplacements[intIndex, 1]);
                }
            }
            return (stringRet);
        }
        #endregion
    }
}
