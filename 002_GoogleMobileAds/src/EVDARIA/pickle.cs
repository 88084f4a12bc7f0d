/*
 * Turns a Hashtable into BinaryFormatter bytes and back again, either through a file path (dump
 * and load) or as a Base64 string (dumps and loads). Both readers install the nested binder, which
 * throws a SerializationException for any type name outside its fixed list. Writing applies no
 * such check, so a table holding other types can be written but not read back.
 */
using System.Collections;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

namespace EVDARIA
{
    public class pickle
    {
        class AllowedTypesBinder : SerializationBinder
        {
            /// <summary>
            /// Only the full type name is matched; the assembly name passed to BindToType is
            /// ignored. Nested values are checked too, so an ArrayList holding a float[] needs both
            /// its entry and System.Single[].
            /// </summary>
            static readonly string[] allowedTypes = {
                "System.Collections.Hashtable",
                "System.Collections.ArrayList",
                "System.String",
                "System.Int32",
                "System.Single",
                "System.Double",
                "System.Boolean",
                "System.Object[]",
                "System.String[]",
                "System.Int32[]",
                "System.Single[]"
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                if (Array.IndexOf(allowedTypes, typeName) < 0)
                {
                    throw new SerializationException("Type not allowed: " + typeName);
                }
                return Type.GetType(typeName);
            }
        }

        public static void dump(string path, Hashtable ht)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            FileStream fs = File.OpenWrite(path);
            StreamWriter sw = new StreamWriter(fs);

            formatter.Serialize(sw.BaseStream, ht);

            fs.Close();
        }
        public static Hashtable load(string path)
        {
            using FileStream fs = File.OpenRead(path);
            StreamReader sr = new StreamReader(fs);
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new AllowedTypesBinder();
            // The cast throws InvalidCastException if the stored root object is not a Hashtable.
            Hashtable toLoad = (Hashtable)formatter.Deserialize(sr.BaseStream);
            fs.Close();
            return toLoad;
        }
        public static string dumps(Hashtable ht)
        {
            MemoryStream ms = new MemoryStream();

            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(ms, ht);

            // Base64 turns the bytes into text, so the result can be kept as a PlayerPrefs string,
            // as __Init__ does.
            string final = Convert.ToBase64String(ms.ToArray());

            return final;
        }
        public static Hashtable loads(string data)
        {

            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new AllowedTypesBinder();
            // Input that is not valid Base64 throws a FormatException before any deserialization
            // starts.
            MemoryStream ms = new MemoryStream(Convert.FromBase64String(data));
            Hashtable ht = (Hashtable)formatter.Deserialize(ms);
            return ht;
        }
    }

}
