/*
 * Copies an object graph by writing it with BinaryFormatter into a memory stream and reading it
 * straight back. DeepCopyUtility itself holds nothing.
 */
namespace Seqduino.Utility
{
    class DeepCopyUtility
    {
        public DeepCopyUtility()
        {

        }
    }


    static class DeepCopyUtils
    {
        public static object DeepCopy(this object target)
        {
            object result;
            var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            var ms = new System.IO.MemoryStream();
            try
            {
                bf.Serialize(ms, target);
                // Rewinds to the start, because Serialize leaves the position at the end and
                // Deserialize would then find nothing to read.
                ms.Position = 0;
                result = bf.Deserialize(ms);
            }
            finally
            {
                ms.Close();
            }

            return result;
        }



    }
}
