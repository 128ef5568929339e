using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Xunit;

// The game's server end on loopback: the game (scene 0 started by the Player) connects its Game
// socket through fcNetManager to a listener of the test, which reads the requests and writes acks.
public sealed class LoopbackGame : IDisposable
{
    readonly string _data = Path.Combine(Path.GetTempPath(), "game-t2-" + Guid.NewGuid().ToString("N"));
    readonly string _old_data = Environment.GetEnvironmentVariable("STANDIN_DATA");
    readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
    TcpClient _client;
    NetworkStream _stream;

    public LoopbackGame()
    {
        Environment.SetEnvironmentVariable("STANDIN_DATA", _data);
        try
        {
            Host.Start(new string[0]);
            _listener.Start();
            fcSingleton<fcNetManager>.Instance.Connect("127.0.0.1", ((IPEndPoint)_listener.LocalEndpoint).Port);
            _client = _listener.AcceptTcpClient();
            _stream = _client.GetStream();
            Assert.True(RunUntil(() => fcSingleton<fcNetManager>.Instance.IsConnected()));
        }
        catch
        {
            Dispose();
            throw;
        }
    }

    // Runs the game's frames (fcGlobalObject.Update: net dispatch, then the message queue) until done.
    public bool RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 200; i++)
        {
            UnityEngine.EngineHost.Frame();
            if (done())
                return true;
            Thread.Sleep(10);
        }
        return false;
    }

    public void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            UnityEngine.EngineHost.Frame();
            Thread.Sleep(10);
        }
    }

    // A packet as the servers write it: the header of fcPacketBase, then each field in order (a
    // struct through its own Serialize, a number through fcSerializedObject's).
    public static byte[] Packet(fcPacketBase head, params object[] fields)
    {
        fcByteStream stream = new fcByteStream();
        head.Serialize(ref stream);
        foreach (object field in fields)
        {
            MethodInfo own = field.GetType().GetMethod("Serialize", new[] { typeof(fcByteStream).MakeByRefType() });
            if (own != null)
                own.Invoke(field, new object[] { stream });
            else
                head.Serialize(ref stream, field);
        }
        return stream.Data;
    }

    // The wire frame: total length (LE) and the key in the header, every byte after it XORed.
    public static byte[] Frame(byte[] packet, byte key)
    {
        byte[] frame = (byte[])packet.Clone();
        frame[0] = (byte)frame.Length;
        frame[1] = (byte)(frame.Length >> 8);
        frame[4] = key;
        for (int i = 5; i < frame.Length; i++)
            frame[i] ^= key;
        return frame;
    }

    public static byte[] Body(byte[] frame)
    {
        byte[] body = new byte[frame.Length - 5];
        Array.Copy(frame, 5, body, 0, body.Length);
        return body;
    }

    public void Write(byte[] bytes)
    {
        _stream.Write(bytes, 0, bytes.Length);
        _stream.Flush();
    }

    public void Send(fcPacketBase head, params object[] fields)
    {
        Write(Frame(Packet(head, fields), 0x5A));
    }

    // The next frame the game sent, as it came over the wire (header included, body still XORed).
    public byte[] ReadFrame()
    {
        byte[] header = ReadExactly(5);
        byte[] frame = new byte[header[0] | header[1] << 8];
        Array.Copy(header, frame, 5);
        Array.Copy(ReadExactly(frame.Length - 5), 0, frame, 5, frame.Length - 5);
        return frame;
    }

    // The next request of the packet's type, its body un-XORed with the key of its header.
    public byte[] Receive(fcPacketBase request)
    {
        while (true)
        {
            byte[] frame = ReadFrame();
            if ((frame[2] | frame[3] << 8) != (int)request.type)
                continue;
            for (int i = 5; i < frame.Length; i++)
                frame[i] ^= frame[4];
            return frame;
        }
    }

    // Reads while the game keeps running its frames, as a server waits for the client.
    byte[] ReadExactly(int count)
    {
        byte[] data = new byte[count];
        for (int read = 0, waited = 0; read < count; )
        {
            if (_client.Available == 0)
            {
                if (++waited > 500)
                    throw new TimeoutException("the game sent nothing");
                Run(1);
                continue;
            }
            int n = _stream.Read(data, read, count - read);
            if (n <= 0)
                throw new IOException("the game closed the socket");
            read += n;
        }
        return data;
    }

    public void Dispose()
    {
        fcSingleton<fcNetManager>.Instance.NetClose();
        fcSingleton<fcGameMessageManager>.Instance.Clear();
        if (_client != null)
            _client.Close();
        _listener.Stop();
        Host.Stop();
        Environment.SetEnvironmentVariable("STANDIN_DATA", _old_data);
        if (Directory.Exists(_data))
            Directory.Delete(_data, true);
    }
}

public class NetTests
{
    [Fact]
    public void ARequestGoesOutFramedAndXoredAndTheGameReadsTheXoredAck()
    {
        using (LoopbackGame server = new LoopbackGame())
        {
            fcSingleton<fcTutorialManager>.Instance.AllClear();

            // The tutorial UI is done: the game tells the server.
            fcSingleton<fcTutorialManager>.Instance.EndTutorial(7);
            byte[] wire = server.ReadFrame();
            // The keep-alive timer runs whenever a socket is connected, so one may go out first.
            while ((wire[2] | wire[3] << 8) == (int)fcPacketType.Packet_KeepAliveReq)
                wire = server.ReadFrame();

            fcPacket_TutorialCompleteReq expected = new fcPacket_TutorialCompleteReq();
            expected.key = 7;
            byte[] plain = expected.PacketToByte();
            Assert.Equal(wire.Length, wire[0] | wire[1] << 8);
            Assert.Equal((int)expected.type, wire[2] | wire[3] << 8);
            Assert.NotEqual(LoopbackGame.Body(plain), LoopbackGame.Body(wire));
            for (int i = 5; i < wire.Length; i++)
                wire[i] ^= wire[4];
            Assert.Equal(LoopbackGame.Body(plain), LoopbackGame.Body(wire));

            // The ack's fields are XORed with the server's key; the handler reads them back.
            Assert.False(fcSingleton<fcTutorialManager>.Instance.IsComplete(7));
            server.Send(new fcPacket_TutorialCompleteAck(), 0UL, 7u);
            Assert.True(server.RunUntil(() => fcSingleton<fcTutorialManager>.Instance.IsComplete(7)));
            fcSingleton<fcTutorialManager>.Instance.AllClear();
        }
    }

    [Fact]
    public void AckFramesSplitOrJoinedAcrossReadsAreCutApartByTheirHeaders()
    {
        using (LoopbackGame server = new LoopbackGame())
        {
            fcSingleton<fcTutorialManager>.Instance.AllClear();
            byte[] first = LoopbackGame.Frame(LoopbackGame.Packet(new fcPacket_TutorialCompleteAck(), 0UL, 11u), 0x21);
            byte[] second = LoopbackGame.Frame(LoopbackGame.Packet(new fcPacket_TutorialCompleteAck(), 0UL, 12u), 0x77);

            // Part of the header, then the rest of the first frame with the whole second one.
            server.Write(new[] { first[0], first[1], first[2] });
            server.Run(5);
            Assert.False(fcSingleton<fcTutorialManager>.Instance.IsComplete(11));

            byte[] rest = new byte[first.Length - 3 + second.Length];
            Array.Copy(first, 3, rest, 0, first.Length - 3);
            Array.Copy(second, 0, rest, first.Length - 3, second.Length);
            server.Write(rest);

            Assert.True(server.RunUntil(() => fcSingleton<fcTutorialManager>.Instance.IsComplete(12)));
            Assert.True(fcSingleton<fcTutorialManager>.Instance.IsComplete(11));
            fcSingleton<fcTutorialManager>.Instance.AllClear();
        }
    }

    private sealed class SignedGet : WebApiSignaturedPacket
    {
        public SignedGet() : base(MethodType.GET, "http://localhost/", "api/world") { }
    }

    [Fact]
    public void ASignedPacketSignsItsMethodWholeAddressAndSortedParametersAsTheSignatureCreatorDoes()
    {
        SignedGet packet = new SignedGet();
        SignatureCreator expected = new SignatureCreator("GET", "http://localhost/api/world", "<SECRET_KEY>");
        packet.Parameters.Add("world", 2);
        packet.Parameters.Add("account", "a b");
        expected.AddParameter("world", 2);
        expected.AddParameter("account", "a b");

        packet.Sign();
        Assert.Equal(expected.Create(), packet.Parameters["signature"]);
    }
}
