using Xunit;

namespace MelviRix.GXNetConfig.Tests
{
    public class GXDefineHelperTests
    {
        [Fact]
        public void SerialNoUnpacksNineCharactersOfSevenBits()
        {
            long serialNo = 0;
            foreach (char c in "S5T123456")
            {
                serialNo = (serialNo << 7) | c;
            }
            Assert.Equal("S5T123456", GXDefineHelper.MakeSerialNoString(serialNo));
        }

        [Fact]
        public void MACAddressIsColonSeparatedHexOrEmpty()
        {
            Assert.Equal("00:60:64:01:02:03", GXDefineHelper.MakeMACAddressString(new byte[] { 0x00, 0x60, 0x64, 0x01, 0x02, 0x03 }));
            Assert.Equal("", GXDefineHelper.MakeMACAddressString(null));
        }

        [Fact]
        public void VersionShowsMajorMinorRevision()
        {
            Assert.Equal("R1.02.03", GXDefineHelper.MakeVersionString(0x01020300));
        }

        [Fact]
        public void OptionsListEveryFlagSet()
        {
            GXUnitOptoin option = GXUnitOptoin.C2 | GXUnitOptoin.FAIL | GXUnitOptoin.M1 | GXUnitOptoin.E4;
            Assert.Equal("/C2 /FL /MT /E4 ", GXDefineHelper.MakeOptionString(option));
        }
    }
}
