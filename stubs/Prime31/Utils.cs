// Stand-in for the store plugin's Prime31.Utils: only logObject, which writes an object's contents
// to the log.
using System.Collections;
using UnityEngine;

namespace Prime31
{
    public class Utils
    {
        public static void logObject(object obj)
        {
            if (obj is IDictionary dictionary)
                foreach (DictionaryEntry entry in dictionary) Debug.Log("  " + entry.Key + ": " + entry.Value);
            else if (obj is IEnumerable list)
                foreach (object item in list) Debug.Log("  " + item);
            else
                Debug.Log(obj);
        }
    }
}
