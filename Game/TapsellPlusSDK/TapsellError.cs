/*
 * Serializable pair of a zone id and a message, built either empty or with both values at once.
 */
using System;

namespace TapsellPlusSDK
{
    [Serializable]
    public class TapsellError
    {
        public string zoneId;
        public string message;

        public TapsellError()
        {
            
        }

        public TapsellError(string zoneId, string message)
        {
            this.zoneId = zoneId;
            this.message = message;
        }
    }
}
