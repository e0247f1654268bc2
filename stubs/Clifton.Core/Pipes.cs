// Stand-in for Clifton.Core.Pipes: a named-pipe server handed on to System.IO.Pipes. Each string goes
// over the pipe as a 4-byte little-endian length followed by its UTF-8 bytes.
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading.Tasks;

namespace Clifton.Core.Pipes
{
    public class PipeEventArgs : EventArgs
    {
        public PipeEventArgs(string text)
        {
            String = text;
        }

        public string String { get; }
    }

    public abstract class BasicPipe
    {
        protected PipeStream Stream;

        public event EventHandler<PipeEventArgs> DataReceived;

        public event EventHandler<EventArgs> PipeClosed;

        /// <summary>Reads strings on a pool thread until the other end goes away.</summary>
        public void StartStringReaderAsync()
        {
            Task.Run(() =>
            {
                try
                {
                    var reader = new BinaryReader(Stream, Encoding.UTF8);
                    while (true)
                    {
                        int length = reader.ReadInt32();
                        DataReceived?.Invoke(this, new PipeEventArgs(Encoding.UTF8.GetString(reader.ReadBytes(length))));
                    }
                }
                catch (Exception)
                {
                }
                PipeClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        public Task WriteString(string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            byte[] frame = new byte[data.Length + 4];
            BitConverter.GetBytes(data.Length).CopyTo(frame, 0);
            data.CopyTo(frame, 4);
            return Stream.WriteAsync(frame, 0, frame.Length).ContinueWith(t => Stream.Flush());
        }

        public void Close()
        {
            Stream.Dispose();
        }
    }

    public class ServerPipe : BasicPipe
    {
        public event EventHandler<EventArgs> Connected;

        /// <summary>Waits for one client on a pool thread; once it connects, raises Connected and runs startReader.</summary>
        public ServerPipe(string pipeName, Action<BasicPipe> startReader)
        {
            var server = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte);
            Stream = server;
            Task.Run(() =>
            {
                try
                {
                    server.WaitForConnection();
                }
                catch (Exception)
                {
                    return;
                }
                Connected?.Invoke(this, EventArgs.Empty);
                startReader(this);
            });
        }
    }
}
