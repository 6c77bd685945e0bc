/*
 * Tests the library helpers the station relies on: app settings kept in the config file, the
 * autostart value, waybill number series with check digits, and Chinese capital amounts.
 */
using Xunit;

namespace Torvoza.Kingshop.Tests
{
    using Torvoza.KingShop.BLL;
    using Common = Torvoza.KingShop.BLL.Common;

    public class LibraryTests
    {
        [Fact]
        public void AppSettingIsSavedToTheConfigFileAndReadBack()
        {
            Common.SaveAppSetting("PreSaleMergePicking_AutoDeliveryAfterPrint", "True");
            Assert.Equal("True", Common.ReadAppSetting("PreSaleMergePicking_AutoDeliveryAfterPrint"));
            // The setting is set back to False. A key that was never saved reads as an empty
            // string, not null.
            Common.SaveAppSetting("PreSaleMergePicking_AutoDeliveryAfterPrint", "False");
            Assert.Equal("", Common.ReadAppSetting("NoSuchKey"));
        }

        [Fact]
        public void AutostartValueIsWrittenCheckedReadAndDeleted()
        {
            Assert.True(Common.WriteKey("KingshopStation", "/opt/kingshop/station.exe"));
            // Key names match regardless of case. After deletion the value reads back as "0".
            Assert.True(Common.IsExistKey("kingshopstation"));
            Assert.Equal("/opt/kingshop/station.exe", Common.ReadKey("KingshopStation"));
            Common.DeleteKey("KINGSHOPSTATION");
            Assert.False(Common.IsExistKey("KingshopStation"));
            Assert.Equal("0", Common.ReadKey("KingshopStation"));
        }

        [Fact]
        public void TransportNumberCarriesIntoTheNextDigit()
        {
            // The next number keeps the prefix and the width and carries into the next digit.
            Assert.Equal("SF001000", Function.GetTransportNo("SF000999"));
        }

        [Fact]
        public void ShunFengSeriesGetsTheNextCheckDigit()
        {
            // A series starts with the given number and has as many numbers as requested.
            Assert.Equal(new[] { "123456789012", "123456789021" }, Function.CreateN("123456789012", 2));
            Assert.Equal(new[] { "012345678901", "012345678910", "012345678929" }, Function.CreateN("012345678901", 3));
        }

        [Fact]
        public void EmsSeriesKeepsLeadingZerosAndComputesCheckDigits()
        {
            // The number given is not returned as is: its last serial digit is replaced by a
            // computed check digit, so 678 becomes 675.
            Assert.Equal(new[] { "EA012345675CN", "EA012345689CN" }, Function.CreateEMS("EA012345678CN", 2));
        }

        [Fact]
        public void AmountIsWrittenInChineseCapitals()
        {
            // The sign is dropped. Whole amounts end in 整, and a run of zero digits is read as a
            // single 零.
            Assert.Equal("壹仟贰佰叁拾肆元伍角", NumToChinese.ChangeChinese(-1234.5));
            Assert.Equal("壹佰元整", NumToChinese.ChangeChinese(100));
            Assert.Equal("壹亿零壹万元零壹分", NumToChinese.ChangeChinese(100010000.01));
        }
    }
}
