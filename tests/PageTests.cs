using Common;
using Dal;
using Mode;
using System;
using Xunit;

namespace Tests
{
    [Collection("Settings")]
    public class PageTests
    {
        [Fact]
        public void PartPatternsGiveParts()
        {
            BilibiliVideo video = Data.ParseData("""<script>var p=[{"part":"One &amp; Two","cid":31,"page":1}]</script>""", 3);
            BilibiliPInfo part = Assert.Single(video.DownLoadData);
            Assert.Equal((3, 1.0, 31, "One & Two"), (part.Av, part.P, part.Cid, part.PName));

            video = Data.ParseData("""<script>var p=[{"cid":11,"page":1,"from":"vupload","part":"one"},{"cid":12,"page":2,"from":"vupload","part":"\u4e8c"}]</script>""", 3);
            Assert.Collection(video.DownLoadData,
                p => Assert.Equal((1.0, 11, "P1：one"), (p.P, p.Cid, p.PName)),
                p => Assert.Equal((2.0, 12, "P2：二"), (p.P, p.Cid, p.PName)));

            video = Data.ParseData("<embed flashvars=\"aid=3&s_cid=41", 3);
            part = Assert.Single(video.DownLoadData);
            Assert.Equal((1.0, 41, ""), (part.P, part.Cid, part.PName));
        }

        [Fact]
        public void LoginPageGivesTitleAndErrorPageThrows()
        {
            try
            {
                PubliConfig.BilibiliCookie = "";
                BilibiliVideo video = Data.ParseData("<html>会员专享</html>", 4);
                Assert.Equal("需要登陸", video.Title);
                Assert.Empty(video.DownLoadData);

                PubliConfig.BilibiliCookie = "SESSDATA=x";
                Assert.Equal("無權查看正片", Data.ParseData("<html>会员专享</html>", 4).Title);
            }
            finally
            {
                PubliConfig.BilibiliCookie = "";
            }
            string error = "<!DOCTYPE HTML PUBLIC \"-//IETF//DTD HTML 2.0//EN\"><title>404 Not Found</title>";
            Assert.Equal(error, Assert.ThrowsAny<Exception>(() => Data.ParseData(error, 4)).Message);
        }
    }
}
