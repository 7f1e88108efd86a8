/*
 * Reads and writes objects as XML with XmlSerializer, from and to strings or files, behind a key
 * check made once in the constructor. Every public method first tests the lAllow flag and returns
 * null or false when the key was rejected, so a rejected key leaves the instance inert instead of
 * making it throw. Each method builds a fresh serializer for one type. That type is either looked
 * up by name in the executing assembly or taken from a sample object's runtime type. Every
 * exception is swallowed, and failure shows only as a null, empty or false result.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;


namespace welvaRen.Xml.Serializtion
{
    /// <summary>
    /// Xml Serialization
    /// </summary>
    public class wr_XmlSerialization
    {
        /// <summary>
        /// Set only in the constructor and read by every method as its gate.
        /// </summary>
        private bool lAllow = false;
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="cAllowKey"></param>
        public wr_XmlSerialization(string cAllowKey)
        {
            // GalsalorCheck.Check compares the key with its stored keys; the result is fixed for
            // the life of this instance.
            lAllow = new GalsalorCheck().Check(cAllowKey);
        }

        public System.Object DeserialString(string xData, string cClassName)
        {
            if (!lAllow)
            {
                return null;
            }

            System.Object obj = null;
            try{
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The name must be namespace-qualified and the type must live in this assembly;
            // otherwise GetType yields null, the serializer constructor throws, and the catch
            // turns that into a null result.
            System.Type type = assembly.GetType(cClassName);
            System.Xml.Serialization.XmlSerializer reader = new System.Xml.Serialization.XmlSerializer(type);

            System.IO.StringReader file = new System.IO.StringReader(xData);

            obj = reader.Deserialize(file);
            file.Close();}catch{}
            return obj;
        }

        public System.Object DeserialString(string xData, System.Object obj)
        {
            if (!lAllow)
            {
                return null;
            }

            System.Object objChild = null;
            try
            {
                // Only the runtime type of obj is used: obj itself is not filled in, and a new
                // instance is returned. A null obj throws here and the method returns null.
                System.Xml.Serialization.XmlSerializer reader = new System.Xml.Serialization.XmlSerializer(obj.GetType());
                
                System.IO.StringReader file = new System.IO.StringReader(xData);
                objChild = reader.Deserialize(file);
                file.Close();
            }
            catch { }
            return objChild;
        }

        public System.Object DeserialFile(string cFile, string cClassName)
        {
            
            if (!lAllow)
            {
                return null;
            }

            System.Object obj = null;
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                System.Type type = assembly.GetType(cClassName);
                System.Xml.Serialization.XmlSerializer reader = new System.Xml.Serialization.XmlSerializer(type);

                using (System.IO.StreamReader file = new System.IO.StreamReader(cFile))
                {
                    obj = reader.Deserialize(file);
                }
            }
            catch { }
            return obj;
        }

        public System.Object DeserialFile(string cFile, System.Object obj)
        {
            if (!lAllow)
            {
                return null;
            }

            System.Object objChild = null;
            try
            {
                System.Xml.Serialization.XmlSerializer reader = new System.Xml.Serialization.XmlSerializer(obj.GetType());

                using (System.IO.StreamReader file = new System.IO.StreamReader(cFile))
                {
                    objChild = reader.Deserialize(file);
                }
            }
            catch { }
            return objChild;
        }

        public string SerialString(System.Object obj)
        {
            if (!lAllow)
            {
                return null;
            }

            // Starts empty, so a serialization failure returns "" while a rejected key returns
            // null, and callers can tell the two apart.
            string xData = "";
            try
            {

                System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(obj.GetType());
                System.IO.StringWriter file = new System.IO.StringWriter();
                writer.Serialize(file, obj);
                // The XML declaration in this text names UTF-16, since StringWriter reports that
                // encoding.
                xData = file.ToString();
                file.Close();
            }catch{}
            return xData;
        }

        public bool SerialFile(string cFile, System.Object obj)
        {
            if (!lAllow)
            {
                return false;
            }


            bool lOk = false;

            try
            {

                System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(obj.GetType());
                // StreamWriter creates or overwrites cFile; lOk becomes true only after the using
                // block has flushed and closed it.
                using (System.IO.StreamWriter file = new System.IO.StreamWriter(cFile))
                {
                    writer.Serialize(file, obj);
                }
                lOk = true;

            }
            catch { }
            return lOk;
        }



    }//class


}
