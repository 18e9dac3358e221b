using SimpleFramework;
using Xunit;

public class NetworkTests {
    [Fact]
    public void J09_ByteBuffer_and_Converter_use_network_byte_order() {
        ByteBuffer w = new ByteBuffer();
        w.WriteInt(0x01020304);
        w.WriteBytes(new byte[] { 9, 8 });
        byte[] bytes = w.ToBytes();
        Assert.Equal(new byte[] { 1, 2, 3, 4, 0, 0, 0, 2, 9, 8 }, bytes);
        ByteBuffer r = new ByteBuffer(bytes);
        Assert.Equal(0x01020304, r.ReadInt());
        Assert.Equal(new byte[] { 9, 8 }, r.ReadBytes());
        Assert.Equal(0x44332211, Converter.GetBigEndian(0x11223344));
        Assert.Equal((ushort)0x3412, Converter.GetBigEndian((ushort)0x1234));
        Assert.Equal(0x44332211u, Converter.GetBigEndian(0x11223344u));
        Assert.Equal(0x0807060504030201L, Converter.GetBigEndian(0x0102030405060708L));
        Assert.Equal(1.5, Converter.GetBigEndian(Converter.GetBigEndian(1.5)));
        Assert.Equal(0x11223344, Converter.GetLittleEndian(0x11223344));
    }
}
