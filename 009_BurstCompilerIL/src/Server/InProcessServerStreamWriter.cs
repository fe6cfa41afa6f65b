/*
 * Messages written through WriteAsync go into an unbounded channel and are read back through
 * MoveNext and Current, so one object serves as both the server's output stream and an in-process
 * reader of it. The writer must call Complete, or MoveNext keeps waiting after the last message.
 */
using Grpc.Core;
using System;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace Burst.Compiler.IL.Server
{
    public sealed class InProcessServerStreamWriter<T> : IServerStreamWriter<T>, IAsyncStreamReader<T>
    {
        /// <summary>
        /// Unbounded, so WriteAsync never waits for the reader to catch up.
        /// </summary>
        readonly Channel<T> _channel = Channel.CreateUnbounded<T>();

        public WriteOptions WriteOptions { get; set; }
        public T Current { get; private set; }

        public Task WriteAsync(T message)
        {
            return _channel.Writer.WriteAsync(message).AsTask();
        }

        public void Complete()
        {
            _channel.Writer.Complete();
        }

        public async Task<bool> MoveNext(CancellationToken cancellationToken)
        {
            // Returns false only once Complete was called and every queued item was read.
            if (await _channel.Reader.WaitToReadAsync(cancellationToken).ConfigureAwait(false))
            {
                if (_channel.Reader.TryRead(out var current))
                {
                    Current = current;
                    return true;
                }
            }

            return false;
        }
    }
}
