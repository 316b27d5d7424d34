/*
 * Saves and loads the diagram's ComponentManager either as BinaryFormatter data or as UTF-8 XML,
 * and keeps the SettingFiles preferences as BinaryFormatter data. Binary diagram reads send every
 * type name in the file through DiagramBinder before it is resolved. The binary reads cast their
 * result with as, so a root object of another type comes back as null.
 */
using System.Text;

namespace Seqduino.Utility
{
    static class File
    {
        public static void Save(ComponentManager obj, string path)
        {
            var serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

            //保存先のファイルを開く
            using (var fs = new System.IO.FileStream(path, System.IO.FileMode.Create))
            {
                //シリアル化して書き込む
                serializer.Serialize(fs, obj);
            }
        }

        /// <summary>
        /// Passing false to UTF8Encoding drops the byte order mark. The false append flag makes the
        /// writer overwrite any existing file rather than add to it.
        /// </summary>
        public static void SaveN(ComponentManager obj, string path)
        {
            //XmlSerializerオブジェクトを作成
            //オブジェクトの型を指定する
            var serializer =
                new System.Xml.Serialization.XmlSerializer(typeof(ComponentManager));
            //書き込むファイルを開く（UTF-8 BOM無し）
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(
                path, false, new System.Text.UTF8Encoding(false)))
            {
                //シリアル化し、XMLファイルに保存する
                serializer.Serialize(sw, obj);
            }
        }

        public static ComponentManager ReadN(string path)
        {
            ComponentManager obj;
            //XmlSerializerオブジェクトを作成
            //オブジェクトの型を指定する
            var serializer =
                new System.Xml.Serialization.XmlSerializer(typeof(ComponentManager));
            //読み込むファイルを開く
            using (System.IO.StreamReader sr = new System.IO.StreamReader(
                path, new System.Text.UTF8Encoding(false)))
            {
                //XMLファイルから読み込み、逆シリアル化する
                obj = serializer.Deserialize(sr) as ComponentManager;
            }
            return obj;
        }

        public static ComponentManager Read(string path)
        {
            ComponentManager obj;
            // A diagram file may come from someone else, so only the diagram's own types are read.
            var serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter() { Binder = new DiagramBinder() };

            //ファイルから読み出して逆シリアル化
            using (var fs = new System.IO.FileStream(path, System.IO.FileMode.Open))
            {
                // Callers must check the result for null, since a file whose root is not a
                // ComponentManager yields null here instead of an exception.
                obj = serializer.Deserialize(fs) as ComponentManager;
            }

            return obj;
        }



        /// <summary>
        /// Admits this program's types, the ints and the lists that hold them; any other type
        /// named in a file stops the read.
        /// </summary>
        class DiagramBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override System.Type BindToType(string assemblyName, string typeName)
            {
                // Sets throwOnError, so a type name that cannot be resolved stops the read with an
                // exception instead of returning null.
                var t = System.Type.GetType(typeName + ", " + assemblyName, true);
                if (!Allowed(t))
                {
                    throw new System.Runtime.Serialization.SerializationException(typeName);
                }
                return t;
            }

            static bool Allowed(System.Type t)
            {
                // Unwraps List<T> to check its element type, recursively. List<List<int>> passes
                // through List<int> and then int, while List<string> is refused because string is
                // neither primitive nor declared in this assembly.
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
                {
                    return Allowed(t.GetGenericArguments()[0]);
                }
                // Admits any type declared in the same assembly as ComponentManager, enums
                // included. The primitive check admits bool, double and similar types as well as
                // int.
                return t.Assembly == typeof(ComponentManager).Assembly || t.IsPrimitive;
            }
        }

        public static SettingFiles ReadPrefrence(string path)
        {
            // When no preferences file exists, a default SettingFiles is written first, so the
            // read below finds a file to open.
            if (!System.IO.File.Exists(path))
            {
                var o = new SettingFiles();
                SavePrefrence(o, path);
            }

            SettingFiles obj;
            var serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

            //ファイルから読み出して逆シリアル化
            using (var fs = new System.IO.FileStream(path, System.IO.FileMode.Open))
            {
                obj = serializer.Deserialize(fs) as SettingFiles;
            }

            return obj;
        }

        /// <summary>
        /// FileMode.Create truncates an existing preferences file before the new data is written.
        /// </summary>
        public static void SavePrefrence(SettingFiles obj, string path)
        {
            var serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

            //保存先のファイルを開く
            using (var fs = new System.IO.FileStream(path, System.IO.FileMode.Create))
            {
                //シリアル化して書き込む
                serializer.Serialize(fs, obj);
            }
        }
    }
}
