/*
 * Saves and loads the collectable stats. Save wraps a CurrentData in a Collectables and writes it
 * with BinaryFormatter to player.Fun under Application.persistentDataPath. Load reads it back
 * through a binder that admits only Collectables and primitive or string values.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public static class Saver
{//save and load the stats of the game
    public static void Save(CurrentData colas)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        string path = Application.persistentDataPath + "/player.Fun";
        // FileMode.Create truncates any existing save, so each Save replaces the whole file.
        FileStream stream = new FileStream(path, FileMode.Create);
        Collectables ciddata = new Collectables(colas);
        formatter.Serialize(stream, ciddata);
        stream.Close();
    }

    public static Collectables Load()
    {
        string path = Application.persistentDataPath + "/player.Fun";
        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new SaveFileBinder();
            // The stream is closed even when the binder aborts the load.
            using (FileStream stream = new FileStream(path, FileMode.Open))
            {
                // If the root object is not a Collectables, the as cast returns null.
                return formatter.Deserialize(stream) as Collectables;
            }
        }
        else
        {
            // Null tells the caller that no save exists yet.
            return null;
        }
    }

    //only let the save data and simple values be read back from the file
    sealed class SaveFileBinder : SerializationBinder
    {
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(Collectables).FullName)
            {
                return typeof(Collectables);
            }

            System.Type type = System.Type.GetType(typeName + ", " + assemblyName);
            if (type != null)
            {
                // Arrays are judged by their element type: bool[] or string[] pass, but int[][]
                // fails because its element type int[] is not primitive.
                System.Type element = type.IsArray ? type.GetElementType() : type;
                if (element.IsPrimitive || element == typeof(string))
                {
                    return type;
                }
            }

            // Nothing in Load catches this exception, so it propagates to Load's caller.
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }
}
