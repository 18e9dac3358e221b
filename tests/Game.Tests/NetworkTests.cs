/*
 * Tests the socket layer against a local GameServer, and also by feeding bytes straight into
 * SocketClient's private receive method. The Network helper installs a Lua Network.OnSocket that
 * records each dispatched id and buffer, and registers SocketCommand for
 * NetworkManager.DispatchMessage so received frames reach Lua. Ids reads the recorded ids back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using SimpleFramework;
using SimpleFramework.Manager;
using Xunit;

public class NetworkTests {
    [Fact]
    public void J09_ByteBuffer_and_Converter_use_network_byte_order() {
        ByteBuffer w = new ByteBuffer();
        // WriteInt puts the most significant byte first, and WriteBytes writes a four-byte length,
        // here 0 0 0 2, before the data.
        w.WriteInt(0x01020304);
        w.WriteBytes(new byte[] { 9, 8 });
        byte[] bytes = w.ToBytes();
        Assert.Equal(new byte[] { 1, 2, 3, 4, 0, 0, 0, 2, 9, 8 }, bytes);
        ByteBuffer r = new ByteBuffer(bytes);
        Assert.Equal(0x01020304, r.ReadInt());
        Assert.Equal(new byte[] { 9, 8 }, r.ReadBytes());
        Assert.Equal(0x44332211, Converter.GetBigEndian(0x11223344));
        // GetBigEndian reverses the byte order for each width: 0x00017F80 becomes 0x807F0100,
        // which is negative as an int, hence the unchecked cast.
        Assert.Equal(unchecked((int)0x807F0100), Converter.GetBigEndian(0x00017F80));
        Assert.Equal((ushort)0x3412, Converter.GetBigEndian((ushort)0x1234));
        Assert.Equal(0x44332211u, Converter.GetBigEndian(0x11223344u));
        Assert.Equal(0x0807060504030201L, Converter.GetBigEndian(0x0102030405060708L));
        Assert.Equal(BitConverter.ToDouble(BitConverter.GetBytes(1.5).Reverse().ToArray(), 0), Converter.GetBigEndian(1.5));
        // After the swap, the float's in-memory bytes read 3F C0 00 00, the big-endian form of
        // 1.5f.
        Assert.Equal(new byte[] { 0x3F, 0xC0, 0, 0 }, BitConverter.GetBytes(Converter.GetBigEndian(1.5f)));
        Assert.Equal(0x11223344, Converter.GetLittleEndian(0x11223344));
    }

    static NetworkManager Network(World w, string script) {
        w.Lua("Network = { ids = {}, bufs = {} } function Network.OnSocket(id, buf) table.insert(Network.ids, id) table.insert(Network.bufs, buf) " + script + " end");
        Facade.Instance.RegisterCommand(NetworkManager.DispatchMessage, typeof(SocketCommand));
        return Facade.Instance.AddManager<NetworkManager>("NetworkManager");
    }

    static double[] Ids(World w) {
        object[] r = LuaScriptMgr.Instance.lua.DoString("return table.concat(Network.ids, ',')");
        // With no ids recorded, table.concat gives an empty string, and RemoveEmptyEntries turns
        // it into an empty array rather than failing to parse.
        return ((string)r[0]).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(double.Parse).ToArray();
    }

    [Fact]
    public void J08_socket_connects_echoes_a_message_to_Lua_and_unloads() {
        using (World w = new World())
        using (GameServer server = new GameServer(w.Dir("www"), 0, 0)) {
            NetworkManager net = Network(w, "");
            AppConst.SocketAddress = "127.0.0.1";
            AppConst.SocketPort = server.SocketPort;
            net.OnInit();
            Assert.True(w.Until(() => Ids(w).Contains(101)));
            ByteBuffer msg = new ByteBuffer();
            msg.WriteInt(1001);
            msg.WriteBytes(new byte[] { 7, 8, 9 });
            net.SendMessage(msg);
            Assert.True(w.Until(() => Ids(w).Contains(1001)));
            // The echoed buffer is the second one recorded, after the one that came with id 101.
            // It begins with two zero ints, then the id 1001 and the length-prefixed body.
            ByteBuffer back = (ByteBuffer)LuaScriptMgr.Instance.lua.DoString("return Network.bufs[2]")[0];
            Assert.Equal(0, back.ReadInt());
            Assert.Equal(0, back.ReadInt());
            Assert.Equal(1001, back.ReadInt());
            Assert.Equal(new byte[] { 7, 8, 9 }, back.ReadBytes());
            SocketClient client = (SocketClient)typeof(NetworkManager).GetField("socket", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(net);
            Thread reader = (Thread)typeof(SocketClient).GetField("thread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client);
            // Five zero bytes pushed into the receive path leave a partial frame behind before the
            // unload, so the later wait for 1002 shows that a message still gets through on the
            // new connection.
            typeof(SocketClient).GetMethod("ReceiveProto", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(client, new object[] { 5, new byte[5] });
            net.Unload();
            Assert.False(client.isConnected());
            net.OnInit();
            Assert.True(reader.Join(5000), "the old receive thread reads the new socket");
            msg = new ByteBuffer();
            msg.WriteInt(1002);
            msg.WriteBytes(new byte[] { 1 });
            net.SendMessage(msg);
            Assert.True(w.Until(() => Ids(w).Contains(1002)), "a frame cut off by the old connection is put before the new one");
        }
    }

    [Fact]
    public void Refused_connection_and_sending_while_closed_raise_102() {
        int port;
        // Opens a server only to get a free port, then disposes it so nothing listens there and
        // the connect is refused.
        using (GameServer probe = new GameServer(Path.GetTempPath(), 0, 0)) port = probe.SocketPort;
        using (World w = new World()) {
            NetworkManager net = Network(w, "");
            AppConst.SocketAddress = "127.0.0.1";
            AppConst.SocketPort = port;
            net.OnInit();
            Assert.True(w.Until(() => Ids(w).Contains(102)));
            ByteBuffer msg = new ByteBuffer();
            msg.WriteInt(5);
            msg.WriteBytes(new byte[0]);
            net.SendMessage(msg);
            Assert.True(w.Until(() => Ids(w).Count(id => id == 102) == 2));
        }
    }

    /// <summary>
    /// Builds a raw frame from four ints: body length, request id, service id and a zero. Each is
    /// BitConverter's bytes reversed, which gives most-significant-first order on a little-endian
    /// host. Byte 16 stays zero and the body starts at 17, so Frame(1, 11, 1) is 18 bytes ending 00
    /// 01.
    /// </summary>
    static byte[] Frame(int requestId, int serviceId, params byte[] body) {
        byte[] f = new byte[17 + body.Length];
        byte[][] ints = { BitConverter.GetBytes(body.Length), BitConverter.GetBytes(requestId), BitConverter.GetBytes(serviceId), BitConverter.GetBytes(0) };
        for (int i = 0; i < 4; i++) { Array.Reverse(ints[i]); Buffer.BlockCopy(ints[i], 0, f, i * 4, 4); }
        Buffer.BlockCopy(body, 0, f, 17, body.Length);
        return f;
    }

    [Fact]
    public void Frames_joined_or_split_decode_once_each_in_order_and_a_negative_length_is_dropped() {
        using (World w = new World()) {
            Network(w, "");
            w.Frames(1);
            LuaScriptMgr.Instance.lua.DoString("Network.ids = {} Network.bufs = {}");
            Recorder rec = Recorder.Listen(NetworkManager.DispatchMessage);
            SocketClient client = new SocketClient();
            MethodInfo receive = typeof(SocketClient).GetMethod("ReceiveProto", BindingFlags.NonPublic | BindingFlags.Instance);
            Action<byte[]> feed = d => receive.Invoke(client, new object[] { d.Length, d });
            // One read carries frames 1 and 2 whole plus the first 10 of frame 3's 19 bytes. The
            // next read supplies its remaining 9.
            feed(Frame(1, 11, 1).Concat(Frame(2, 12)).Concat(Frame(3, 13, 3, 3).Take(10)).ToArray());
            feed(Frame(3, 13, 3, 3).Skip(10).Take(9).ToArray());
            feed(Frame(4, 14, 4).Take(5).ToArray());
            feed(Frame(4, 14, 4).Skip(5).ToArray());
            byte[] bad = Frame(5, 15, 5);
            // 0xFF as the first length byte makes the big-endian length negative, so frame 5 is
            // dropped, and frame 6 after it must still decode.
            bad[0] = 0xFF;
            feed(bad);
            feed(Frame(6, 16));
            w.Frames(1);
            Assert.Equal(new double[] { 11, 12, 13, 14, 16 }, Ids(w));
            Assert.Equal(5, rec.Seen.Count);
            ByteBuffer third = (ByteBuffer)LuaScriptMgr.Instance.lua.DoString("return Network.bufs[3]")[0];
            // Frame 3's buffer holds its request id 3 as the second int, and its body as
            // length-prefixed bytes after the third int.
            third.ReadInt();
            Assert.Equal(3, third.ReadInt());
            third.ReadInt();
            Assert.Equal(new byte[] { 3, 3 }, third.ReadBytes());
        }
    }
}
