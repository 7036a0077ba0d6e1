/*
 * Tests the network layer's pieces that run without a server. They cover length-prefixed framing
 * in the TCP client, how many requests each request queue starts at once, and the thread helper's
 * hand-off back to the main thread. They also cover the RennoNix pack and unpack pair, which is
 * internal and is reached by reflection through the assembly that holds ClientBase. The thread
 * test pumps frames with Player.Run, because main-thread callbacks only get their turn while
 * frames run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>The network layer's pure parts: framing, the queues, the thread helpers, RennoNix.</summary>
public class NetworkPartsTests : Scene
{
    [Fact]
    public void FramesAreSplitAndJoinedAndANegativeLengthIsRefused()
    {
        var client = new TcpClientV1();
        var received = new List<string>();
        client.OnReceiveMessage = data => received.Add(Encoding.UTF8.GetString(data));
        // Both frames are appended into one buffer, so the stream holds two messages back to back
        // with nothing between them.
        byte[] two = new byte[0];
        foreach (var text in new[] { "{\"cmd\":\"a\"}", "bc" })
        {
            byte[] frame = ClientBase.Lencode(Encoding.UTF8.GetBytes(text));
            Array.Resize(ref two, two.Length + frame.Length);
            frame.CopyTo(two, two.Length - frame.Length);
        }
        // The first call delivers only 6 bytes, fewer than the first frame holds, so the client
        // has to keep the partial frame and finish it with the bytes of the second call before
        // either message reaches OnReceiveMessage.
        client.Recive(new ArraySegment<byte>(two, 0, 6).ToArray());
        client.Recive(new ArraySegment<byte>(two, 6, two.Length - 6).ToArray());

        Assert.Equal(new[] { "{\"cmd\":\"a\"}", "bc" }, received);
        Assert.Null(ClientBase.Lencode(new byte[0]));
        // Four bytes holding -1, read as a frame length, must be refused with InvalidDataException
        // rather than taken as a message.
        Assert.Throws<InvalidDataException>(() => client.Recive(BitConverter.GetBytes(-1)));
    }

    [Fact]
    public void ChatQueueRunsSixRequestsAtOnceAndOthersOne()
    {
        var chat = new HttpRequestQueue(PhpQueue.Chat);
        var other = new HttpRequestQueue((PhpQueue)1);
        for (int i = 0; i < 8; i++)
        {
            chat.Join("{\"n\":" + i + "}", text => { });
            other.Join("{\"n\":" + i + "}", text => { });
        }
        var started = new List<string>();
        // Eight requests wait in each queue; the Chat queue starts six of them at once, and
        // Complete on one frees a slot, so the next ExecuteQueue starts a seventh.
        chat.ExecuteQueue((request, ok, queue) => started.Add(request.json));
        Assert.Equal(6, started.Count);
        chat.Complete(started[0]);
        chat.ExecuteQueue((request, ok, queue) => started.Add(request.json));
        Assert.Equal(7, started.Count);

        int otherStarted = 0;
        // A queue of a kind other than Chat starts only one of its eight requests.
        other.ExecuteQueue((request, ok, queue) => otherStarted++);
        Assert.Equal(1, otherStarted);
    }

    [Fact]
    public void ThreadControlRunsWorkOffTheMainThreadAndTheCallbackOnIt()
    {
        int main = System.Threading.Thread.CurrentThread.ManagedThreadId;
        int workThread = -1, callbackThread = -1;
        // The work gets its ThreadProcess as state and hands it to CallMainThreadClose; the
        // callback must then run on the main thread, which can only happen while the loop below
        // pumps frames.
        ThreadFactory.ThreadControl.Start(null, state =>
        {
            workThread = System.Threading.Thread.CurrentThread.ManagedThreadId;
            ThreadFactory.ThreadControl.CallMainThreadClose((ThreadFactory.ThreadProcess)state);
        }, () => callbackThread = System.Threading.Thread.CurrentThread.ManagedThreadId, 0);
        var clock = System.Diagnostics.Stopwatch.StartNew();
        // Frames are pumped for up to 5 s until the callback has recorded its thread.
        while (callbackThread == -1 && clock.Elapsed.TotalSeconds < 5)
        {
            Player.Run(1, 10);
        }
        Assert.NotEqual(main, workThread);
        Assert.Equal(main, callbackThread);
    }

    [Fact]
    public void RennoNixUnpacksWhatItPacks()
    {
        var assembly = typeof(ClientBase).Assembly;
        var pack = assembly.GetType("RennoNix.PackBytes");
        var unpack = assembly.GetType("RennoNix.UnpackBytes");
        object[] packArgs = { new byte[0], 0u, -70000 };
        // Invoke writes ref arguments back into the array, so packArgs[0] holds the buffer after
        // the call and the returned count becomes the write offset for the uint16 that follows.
        packArgs[1] = pack.GetMethod("msgpack_pack_real_int32").Invoke(null, packArgs);
        packArgs[2] = (ushort)60000;
        uint length = (uint)packArgs[1] + (uint)pack.GetMethod("msgpack_pack_real_uint16").Invoke(null, packArgs);
        byte[] bytes = ((byte[])packArgs[0]).Take((int)length).ToArray();
        Assert.Equal(new byte[] { 0xd2, 0xff, 0xfe, 0xee, 0x90, 0xcd, 0xea, 0x60 }, bytes);

        // Unpacking starts at offset 0; the int32 call returns the offset where the uint16 starts,
        // and that offset is passed to the second call.
        object[] args = { bytes, 0u, 0 };
        uint read = (uint)unpack.GetMethod("msgpack_unpack_real_int32").Invoke(null, args);
        Assert.Equal(-70000, (int)args[2]);
        object[] args16 = { bytes, read, (ushort)0 };
        unpack.GetMethod("msgpack_unpack_real_uint16").Invoke(null, args16);
        Assert.Equal((ushort)60000, (ushort)args16[2]);
    }
}
