using System;
using System.IO;

namespace DrawToolLib
{
    /// <summary>Hands the stream of a document being saved or opened to the one who writes or reads it.</summary>
    public class SerializationEventArgs : EventArgs
    {
        public SerializationEventArgs(string fileName, Stream stream)
        {
            FileName = fileName;
            SerializationStream = stream;
        }

        public string FileName { get; private set; }

        public Stream SerializationStream { get; private set; }

        /// <summary>Set by the handler when writing or reading failed.</summary>
        public bool Error { get; set; }
    }
}
