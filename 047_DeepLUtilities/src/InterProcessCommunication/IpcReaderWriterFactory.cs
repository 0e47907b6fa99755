/*
 * Wraps a stream in a reader or writer that exchanges one JSON value per line, using UTF-8 and a
 * "\n" line ending. Each reader and writer builds its own JsonConvert through the shared base
 * class.
 */
using System.IO;
using System.Text;
using DeepL.Utilities.Json;

namespace DeepL.Utilities.Ipc
{
    public sealed class IpcReaderWriterFactory
    {
        /// <summary>
        /// new UTF8Encoding() emits no byte-order mark, so the reader, which skips BOM detection,
        /// never sees BOM bytes.
        /// </summary>
        private readonly Encoding encoding = new UTF8Encoding();
        private const int bufferSize = 65536;
        private const string newLine = "\n";
        
        public IIpcReader CreateReader(Stream stream)
        {
            // leaveOpen keeps the pipe open when the reader is disposed, so the server can
            // disconnect it and accept the next client.
            return new IpcReader(new StreamReader(stream, encoding, false, bufferSize, leaveOpen: true));
        }

        public IIpcWriter CreateWriter(Stream stream)
        {
            // AutoFlush pushes each line into the pipe as soon as it is written. NewLine fixes the
            // terminator at "\n" on every platform.
            return new IpcWriter(new StreamWriter(stream, encoding, bufferSize, leaveOpen: true) {NewLine = newLine, AutoFlush = true});
        }

        private abstract class IpcBase
        {
            protected JsonConvert Converter { get; }

            public IpcBase()
            {
                Converter = new JsonConvert(true);
            }
        }

        private sealed class IpcReader : IpcBase, IIpcReader
        {
            private readonly StreamReader reader;

            internal IpcReader(StreamReader reader)
            {
                this.reader = reader;
            }

            public void Dispose()
            {
                reader.Dispose();
            }

            public T Read<T>() where T : class
            {
                // ReadLine returns null once the stream has ended; the null is replaced with an
                // empty string before deserializing.
                return Converter.Deserialize<T>(reader.ReadLine() ?? "");
            }
        }

        private sealed class IpcWriter : IpcBase, IIpcWriter
        {
            private readonly StreamWriter writer;

            internal IpcWriter(StreamWriter writer)
            {
                this.writer = writer;
            }

            public void Dispose()
            {
                writer.Dispose();
            }

            public void Write<T>(T value)
            {
                // The reader takes everything up to the first line break, so a value only
                // round-trips if its JSON contains none.
                writer.WriteLine(Converter.Serialize(value));
            }
        }
    }
}
