// Stand-in for the Obdedor advanced clipboard helper (not served by any registry here). It holds
// only the members that DrawToolLib calls: an object is put on the WinForms clipboard as the
// bytes of its binary serialization, under one private format, and read back the same way.
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace Obdedor.AdvancedClipboard
{
    public static class ClipboardHelper
    {
        private const string Format = "Obdedor.AdvancedClipboard";

        /// <summary>Puts a serializable object on the clipboard, replacing what was there.</summary>
        public static void SetClipboard<T>(T obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, obj);
                DataObject data = new DataObject();
                data.SetData(Format, Convert.ToBase64String(stream.ToArray()));
                Clipboard.SetDataObject(data, true);
            }
        }

        /// <summary>True when the clipboard holds an object put there by SetClipboard.</summary>
        public static bool ClipboardContainsData()
        {
            return Clipboard.ContainsData(Format);
        }

        /// <summary>The object on the clipboard, or the default of T when there is none of that type.</summary>
        public static T GetClipboardObject<T>()
        {
            string text = Clipboard.GetData(Format) as string;
            if (text == null)
                return default(T);
            using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(text)))
            {
                object obj = new BinaryFormatter().Deserialize(stream);
                return obj is T ? (T)obj : default(T);
            }
        }
    }
}
