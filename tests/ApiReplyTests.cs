/*
 * Feeds canned API replies to Data.ParseData with the api flag and checks the video fields, the
 * parts built from the reply's numbered list, and the titles given for status codes. Being in the
 * Settings collection, these tests never run alongside the others that change PubliConfig's static
 * cookie.
 */
using Common;
using Dal;
using Mode;
using System;
using Xunit;

namespace Tests
{
    [Collection("Settings")]
    public class ApiReplyTests
    {
        [Fact]
        public void ApiReplyGivesVideoAndParts()
        {
            // The expected title shows the tag gone, the colon turned into "_" and the escaped
            // ampersand decoded to "&".
            string reply = """
                {"title":"&lt;em&gt;Tom:Jerry&lt;/em&gt; &amp;amp; Co（僅限港澳台地區）","desc":"a &lt;b&gt;desc&lt;/b&gt;","authorName":"Up &amp; Co",
                 "pubTime":"2020-01-02 03:04:05","face":"face.jpg","pic":"pic.jpg","subTitle":"星河",
                 "list":{"0":{"page":1,"part":"Intro","cid":11},"1":{"page":2,"part":"Main","cid":12}}}
                """;

            BilibiliVideo video = Data.ParseData(reply, 100, true);

            Assert.Equal("Tom_Jerry & Co（僅限港澳台地區）", video.Title);
            Assert.Equal("a desc", video.Description);
            Assert.Equal("Up & Co", video.Up);
            // pubTime is read as local time, so the expected value is built the same way and the
            // test holds in any time zone.
            Assert.Equal(new DateTimeOffset(new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Local)).ToUnixTimeSeconds(), video.BilibiliTime);
            Assert.Equal("face.jpg", video.UpImage);
            Assert.Equal("pic.jpg", video.Img);
            Assert.Equal("狗番", video.Sort);
            Assert.Collection(video.DownLoadData,
                p => Assert.Equal((100, 1.0, 11, "1 - Intro", "港澳台"), (p.Av, p.P, p.Cid, p.PName, p.Provinces)),
                p => Assert.Equal((100, 2.0, 12, "2 - Main", "港澳台"), (p.Av, p.P, p.Cid, p.PName, p.Provinces)));
        }

        [Fact]
        public void StatusRepliesGiveTheirTitles()
        {
            try
            {
                // An empty cookie means no login, so -403 is expected to read as needing a login;
                // with a cookie set, the same code means no right to view.
                PubliConfig.BilibiliCookie = "";
                BilibiliVideo video = Data.ParseData("""{"code":-403}""", 1, true);
                Assert.Equal("需要登陸", video.Title);
                Assert.Empty(video.DownLoadData);

                PubliConfig.BilibiliCookie = "SESSDATA=x";
                Assert.Equal("無權查看正片", Data.ParseData("""{"code":-403}""", 1, true).Title);
            }
            finally
            {
                // Reset in finally so a failed assertion can't leave a cookie behind for later
                // tests.
                PubliConfig.BilibiliCookie = "";
            }
            Assert.Equal("未知錯誤", Data.ParseData("""{"code":-404,"message":"视频不存在"}""", 1, true).Title);
            // A zero code with a v_voucher is expected to give the voucher as the title.
            Assert.Equal("voucher-1", Data.ParseData("""{"code":0,"v_voucher":"voucher-1"}""", 1, true).Title);
        }
    }
}
