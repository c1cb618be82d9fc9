using Xunit;

namespace MelviRix.GXNetConfig.Tests
{
    public class EndianConvertorTests
    {
        [Fact]
        public void AddressGoesToNumberAndBack()
        {
            uint address = EndianConvertor.ConvertAddress("192.168.1.20");
            Assert.Equal(0xC0A80114u, address);
            Assert.Equal("192.168.1.20", EndianConvertor.ConvertAddress(address));
        }

        [Fact]
        public void AddressWithoutFourPartsIsZero()
        {
            Assert.Equal(0u, EndianConvertor.ConvertAddress("192.168.1"));
        }

        [Fact]
        public void ConvertReversesByteOrder()
        {
            Assert.Equal(0x04030201, EndianConvertor.Convert(0x01020304));
            Assert.Equal(0x04030201u, EndianConvertor.Convert(0x01020304u));
            Assert.Equal(0x0807060504030201L, EndianConvertor.Convert(0x0102030405060708L));
        }
    }
}
