// Stand-in for the Windows Runtime Bluetooth API (not served here): the async, buffer and helper
// types its callers use. The radio itself is in Radio.cs.
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Foundation
{
    public interface IAsyncOperation<TResult> { }

    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);

    internal sealed class AsyncOperation<TResult> : IAsyncOperation<TResult>
    {
        internal readonly Task<TResult> Task;
        internal AsyncOperation(Task<TResult> task) { Task = task; }
    }

    internal static class Op
    {
        internal static IAsyncOperation<T> Of<T>(Task<T> task) => new AsyncOperation<T>(task);
    }
}

namespace System
{
    public static class WindowsRuntimeSystemExtensions
    {
        /// <summary>
        /// AsTask here works only on operations made by Op.Of: any other IAsyncOperation fails the
        /// cast with InvalidCastException, while the Windows Runtime AsTask accepts any operation.
        /// </summary>
        public static Task<TResult> AsTask<TResult>(this IAsyncOperation<TResult> source) => ((AsyncOperation<TResult>)source).Task;

        public static TaskAwaiter<TResult> GetAwaiter<TResult>(this IAsyncOperation<TResult> source) => source.AsTask().GetAwaiter();
    }
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
    public static class WindowsRuntimeBufferExtensions
    {
        public static byte[] ToArray(this IBuffer source) => (byte[])((ByteBuffer)source).Data.Clone();
    }
}

namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
        uint Length { get; }
    }

    internal sealed class ByteBuffer : IBuffer
    {
        internal readonly byte[] Data;
        internal ByteBuffer(byte[] data) { Data = data; }
        public uint Length => (uint)Data.Length;
    }

    public sealed class DataWriter : System.IDisposable
    {
        private readonly MemoryStream _bytes = new MemoryStream();

        public void WriteBytes(byte[] value) => _bytes.Write(value, 0, value.Length);

        public IBuffer DetachBuffer()
        {
            var buffer = new ByteBuffer(_bytes.ToArray());
            _bytes.SetLength(0);
            return buffer;
        }

        public void Dispose() { }
    }
}
