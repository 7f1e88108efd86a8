/*
 * Keeps a list of parameters and turns it into XML text and back with XmlSerializer, which reaches
 * the items through aItems: reading it copies them to an array, and setting it clears the list
 * first.
 */
using System.Collections;
using System.IO;
using System.Xml.Serialization;

namespace welvaRen.Database
{
    /// <summary>
    /// Array of parameters, serialized as XML text
    /// </summary>
    public class wr_ArrayParameter : welvaRen.Misc.wr_ArrayList
    {
        /// <summary>
        /// Items for XML serialization
        /// </summary>
        public object[] aItems
        {
            get { return getValue().ToArray(); }
            set
            {
                Clear();
                foreach (object oItem in value)
                    Add(oItem);
            }
        }

        public string Serialization()
        {
            StringWriter oWriter = new StringWriter();
            new XmlSerializer(GetType()).Serialize(oWriter, this);
            return oWriter.ToString();
        }

        public wr_ArrayParameter Deserialization(string cXml)
        {
            // Uses the runtime type, so a subclass reads its own XML; returns a new object and
            // leaves this one unchanged.
            return (wr_ArrayParameter)new XmlSerializer(GetType()).Deserialize(new StringReader(cXml));
        }

        /// <summary>
        /// Return items
        /// </summary>
        public ArrayList getObject()
        {
            return getValue();
        }
    }
}
