/*
 * Hands out integer ids from one counter shared by all callers. NextId advances it under a lock,
 * and SetMinimumIdentity moves it past the largest ID attribute in an XML model so new ids follow
 * existing ones.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Threading;

namespace TalbeVio.Schema
{
    /// <summary>
    /// Singleton generator of id values used in animal schema types. 
    /// </summary>
    static class IdGenerator
    {
        static int Min = 32768;
        static int Max = Int32.MaxValue;
        static int _value = Min - 1;
        static object _lock = new object();

        /// <summary>
        /// Returns the next available id in sequence.
        /// </summary>
        public static int NextId()
        {
            lock (_lock)
            {
                // Starts at Min - 1, so the first call returns 32768; after Int32.MaxValue the
                // next call wraps back to Min.
                if (_value < Max)
                {
                    Interlocked.Increment(ref _value);                
                }else{
                    _value = Min;
                }                
                return _value;
            }
        }

        public static void SetMinimumIdentity(string inputModel, int minimum)
        {
            int tmpMin = minimum;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(inputModel);

            XmlNodeList nodeList = doc.SelectNodes("//*[@ID]");

            foreach (XmlNode node in nodeList)
            {
                int nodeId = Convert.ToInt32(node.Attributes["ID"].Value);

                if (nodeId > tmpMin) tmpMin = nodeId;
            }


            // The next NextId returns one more than this; e.g. IDs 5 and 40000 with minimum 100
            // give 40001.
            System.Threading.Interlocked.Exchange(ref _value, tmpMin);

        }
    }
}
