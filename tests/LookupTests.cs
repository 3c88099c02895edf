/*
 * Checks two Dal lookups against the site the Settings fixture runs: an uploader's avatar fetched
 * by mid, and formatCID's choice between a season episode's cid, the first part's cid and the
 * given default.
 */
using Dal;
using Mode;
using System.Collections.Generic;
using Xunit;

namespace Tests
{
    [Collection("Settings")]
    public class LookupTests
    {
        [Fact]
        public void UpImageComesFromTheSiteCard()
        {
            BilibiliVideo video = new BilibiliVideo() { Mid = "7" };
            Data.GetUpImage(ref video);
            Assert.Equal("http://faces.test/7.jpg", video.UpImage);

            // Mid 8 is expected to yield no avatar, so one already set must be kept.
            video = new BilibiliVideo() { Mid = "8", UpImage = "old.jpg" };
            Data.GetUpImage(ref video);
            Assert.Equal("old.jpg", video.UpImage);
        }

        [Fact]
        public void FormatCidResolvesTheEpisodeThenFallsBack()
        {
            BilibiliVideo video = new BilibiliVideo() { DownLoadData = new List<BilibiliPInfo>() { new BilibiliPInfo() { Cid = 61 } } };
            Dictionary<string, object> episode = new Dictionary<string, object>() { { "ep_id", 302 }, { "season_id", 30 } };
            // Episode 302 of season 30 is expected to resolve to cid 3021 through the season
            // lookup.
            Assert.Equal(3021, Data.formatCID(5, video, episode));

            Dictionary<string, object> noMatch = new Dictionary<string, object>() { { "ep_id", 399 }, { "season_id", 30 } };
            // No episode 399 matches, so the first part's cid 61 is used; with no parts, or an
            // empty episode dictionary, the default 5 comes back.
            Assert.Equal(61, Data.formatCID(5, video, noMatch));

            Assert.Equal(5, Data.formatCID(5, new BilibiliVideo() { DownLoadData = new List<BilibiliPInfo>() }, noMatch));
            Assert.Equal(5, Data.formatCID(5, video, new Dictionary<string, object>()));
        }
    }
}
