/*
 * Deserializes XML whose root element is named root into a caller-chosen type, reading from a file
 * path or from a stream given at construction. Each Load builds a new serializer, reads the input,
 * then closes its source.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace Match3Engine
{
    public sealed class LevelLoaderXML
    {
        private string _filename;
        private Stream _inputStream;

        public LevelLoaderXML(string filename)
        {
            if (filename == null)
            {
                throw new ArgumentNullException(nameof(filename));
            }
            _filename = filename;
            _inputStream = null;
        }

        public LevelLoaderXML(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(nameof(stream));
            }
            _filename = null;
            _inputStream = stream;
        }

        public T Load<T>()
        {
            XmlRootAttribute xRoot = new XmlRootAttribute();
            xRoot.ElementName = "root";
            xRoot.IsNullable = true;

            XmlSerializer deserializer = new XmlSerializer(typeof(T), xRoot);

            // The file opens only when Load runs, and opens again on each later call.
            if (_inputStream == null)
            {
                _inputStream = new FileStream(_filename, FileMode.Open);
            }

            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // DTDs are skipped and no resolver is set, so no external entities or documents are
            // fetched.
            readerSettings.DtdProcessing = DtdProcessing.Ignore;
            readerSettings.XmlResolver = null;

            T result;
            try
            {
                using (XmlReader reader = XmlReader.Create(_inputStream, readerSettings))
                {
                    result = (T) deserializer.Deserialize(reader);
                }
            }
            finally
            {
                // XmlReader.Create leaves the stream open by default, so it is closed here, even
                // when deserialization throws. Only a file source is cleared so it can be
                // reopened, so a stream source loads once.
                _inputStream.Close();
                if (_filename != null)
                {
                    _inputStream = null;
                }
            }


            return result;
        }
    }
}
