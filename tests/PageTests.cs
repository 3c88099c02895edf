/*
 * Runs saved page HTML through Data.ParseData without the api flag and checks what it extracts:
 * meta title and keywords, description, uploader and mid, upload time, breadcrumb categories, and
 * the initial-state page list. It also covers the fallback patterns tried when that list is
 * absent, the login-required titles, and an error page that throws with its whole text as the
 * message.
 */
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
        public void PageGivesVideoAndParts()
        {
            // Each line carries one field the parser looks for; the title's site suffix after "_"
            // is expected to be dropped and &amp; decoded.
            string page = """
                <meta data-vue-meta="true" itemprop="name" property="og:title" name="title" content="【MAD】Tom &amp; Jerry_哔哩哔哩_bilibili">
                <meta data-vue-meta="true" itemprop="keywords" property="keywords"  content="cat,mouse">
                <div class="info open" itemprop="description" name="description">a <b>desc</b></div>
                <span data-usercard-mid="7">Uploader</span></div>
                <a href="https://space.bilibili.com/7" target="_blank">space</a>
                <script>{"uploadDate":"1600000000"}</script>
                <a class="crumb-item" href="/" target="_blank">Home</a>
                <a class="crumb-item" href="/v/game/" target="_blank">Game</a>
                <a class="crumb-item" href="/v/game/standalone/" target="_blank">Standalone</a>
                <script>window.__INITIAL_STATE__={"aid":170001,"bvid":"BV1a4411c7Aa","cid":21,"videoData":{"pages":[{"cid":21,"page":1,"part":"Intro"},{"cid":22,"page":2,"part":"Main"}]}};(function(){})();</script>
                """;

            BilibiliVideo video = Data.ParseData(page, 170001);

            Assert.Equal("【MAD】Tom & Jerry", video.Title);
            Assert.Equal("a desc", video.Description);
            Assert.Equal("cat,mouse", video.Key);
            Assert.Contains("Uploader", video.Up);
            Assert.Equal("7", video.Mid);
            // uploadDate is already in Unix seconds, so it passes through unchanged.
            Assert.Equal(1600000000, video.BilibiliTime);
            // The home crumb is skipped; the next two hrefs, without their leading slash, become
            // Sort and SubSort.
            Assert.Equal(("v/game/", "v/game/standalone/"), (video.Sort, video.SubSort));
            // The page holds no avatar, so it is expected to come from the card lookup by mid 7.
            Assert.Equal("http://faces.test/7.jpg", video.UpImage);
            // Img is expected to hold the bvid from the initial state.
            Assert.Equal("BV1a4411c7Aa", video.Img);
            Assert.Collection(video.DownLoadData,
                p => Assert.Equal((170001, 1.0, 21, "1 - Intro"), (p.Av, p.P, p.Cid, p.PName)),
                p => Assert.Equal((170001, 2.0, 22, "2 - Main"), (p.Av, p.P, p.Cid, p.PName)));
        }

        [Fact]
        public void PartPatternsGiveParts()
        {
            // A part array with part, cid and page keys; the part name is expected to be
            // HTML-decoded.
            BilibiliVideo video = Data.ParseData("""<script>var p=[{"part":"One &amp; Two","cid":31,"page":1}]</script>""", 3);
            BilibiliPInfo part = Assert.Single(video.DownLoadData);
            Assert.Equal((3, 1.0, 31, "One & Two"), (part.Av, part.P, part.Cid, part.PName));

            video = Data.ParseData("""<script>var p=[{"cid":11,"page":1,"from":"vupload","part":"one"},{"cid":12,"page":2,"from":"vupload","part":"\u4e8c"}]</script>""", 3);
            Assert.Collection(video.DownLoadData,
                p => Assert.Equal((1.0, 11, "P1：one"), (p.P, p.Cid, p.PName)),
                p => Assert.Equal((2.0, 12, "P2：二"), (p.P, p.Cid, p.PName)));

            // Unquoted keys still parse; the second entry lacks page and part, so only the first
            // becomes a part.
            video = Data.ParseData("""<script>var v={list:[{page:1,part:"One"},{x:"y",cid:61,"z":1}]};</script>""", 9);
            part = Assert.Single(video.DownLoadData);
            Assert.Equal((1.0, "One"), (part.P, part.PName));

            // With no part list, the s_cid in the flash vars is expected to give one unnamed part.
            video = Data.ParseData("<embed flashvars=\"aid=3&s_cid=41", 3);
            part = Assert.Single(video.DownLoadData);
            Assert.Equal((1.0, 41, ""), (part.P, part.Cid, part.PName));

            // Nothing in the page matches, so the single part is expected to come from the site's
            // records for av 170002.
            video = Data.ParseData("<html><body>no parts</body></html>", 170002);
            part = Assert.Single(video.DownLoadData);
            Assert.Equal((1.0, 51, "Only part"), (part.P, part.Cid, part.PName));
        }

        [Fact]
        public void LoginPageGivesTitleAndErrorPageThrows()
        {
            try
            {
                PubliConfig.BilibiliCookie = "";
                // 会员专享 is one of NeedLoginKeys, so the page is expected to count as needing a
                // login, and no parts are built.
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
            // A page shaped like a server error page is expected to throw, with the page text
            // itself as the message.
            Assert.Equal(error, Assert.ThrowsAny<Exception>(() => Data.ParseData(error, 4)).Message);
        }
    }
}
