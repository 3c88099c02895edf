/*
 * Checks that each of the four language tables loads and maps a sample key to its expected text.
 */
using Common.lang;
using Xunit;

namespace Tests
{
    [Collection("Settings")]
    public class LangTests
    {
        [Fact]
        public void EachTableLoadsAndMapsItsKeys()
        {
            Assert.Equal("OK", En_us.Default[MyR._kg]);
            Assert.Equal("舰队", Zh_cn.Default["舰队"]);
            Assert.Equal("密碼", Zh_tw.Default["Password"]);
            Assert.Equal("溫度", Zh_hk.Default["Temperature"]);
        }
    }
}
