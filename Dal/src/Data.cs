/*
 * Builds a BilibiliVideo record from either a JSON API response or a video page's HTML. It fills
 * in the title, description, uploader, timestamps, category and the list of parts with their cids.
 * ParseData picks the path with ApiData. The JSON path reads fields through getDicValue and hands
 * the "list" entry to GetCidListForAPI. The HTML path scrapes marker-delimited text, calls
 * GetUpImage when a numeric Mid is found, and ends in GetCidList, whose last stage may call
 * GetCidForHtmlCodeOrUrl and issue HTTP requests with the configured cookie and protocol. Refusals
 * detected in the input come back as a video whose Title holds a message and whose DownLoadData is
 * an empty list.
 */
using Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mode;
using System.Net;
using System.Web;
using System.Text.RegularExpressions;

namespace Dal
{
    /// <summary>
    /// Holds no state of its own; the cookie, protocol, language header and login markers all come
    /// from PubliConfig.
    /// </summary>
    public static class Data
    {
        /// <summary>
        /// Av is copied into the result before either path runs, so even the early error returns
        /// carry it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static BilibiliVideo ParseData(string HtmlCode, int Av, bool ApiData = false)
        {
            BilibiliVideo VideoInfo = new BilibiliVideo() { Av = Av };
            if (ApiData)
            {
                // Set before the refusal checks so that the early returns below hand back an empty
                // list rather than null.
                VideoInfo.DownLoadData = new List<BilibiliPInfo>();
                // Parsing happens first, so malformed JSON throws here even when it contains one
                // of the refusal markers checked next; the API path has no catch, so the exception
                // reaches the caller.
                Dictionary<string, object> Dic = Common.JsonToDictionary.JSONToObject<Dictionary<string, object>>(HtmlCode);
                // A raw substring test: "-403" anywhere in the text takes this branch. An empty
                // PubliConfig.BilibiliCookie gives the first message and any configured cookie
                // gives the second.
                if (HtmlCode.Contains("-403"))
                {
                    VideoInfo.Title = PubliConfig.BilibiliCookie == "" ? "需要登陸" : "無權查看正片";
                    return VideoInfo;
                }
                else if (HtmlCode.Contains("不存在") || HtmlCode.Contains("不待見我們"))
                {
                    VideoInfo.Title = "未知錯誤";
                    return VideoInfo;
                }
                else if (Dic.Count == 2 && Dic.Keys.Contains("v_voucher"))
                {
                    VideoInfo.Title = Dic["v_voucher"].ToString();
                    return VideoInfo;
                }
                // getDicValue turns a missing key into "", so an absent title, desc, authorName,
                // face, pic or subTitle yields an empty string rather than an exception.
                VideoInfo.Title = HttpUtility.HtmlDecode(getDicValue(Dic, "title").ToString());
                VideoInfo.Title = Common.NewC.FormatFileName(VideoInfo.Title);
                VideoInfo.Title = Regex.Replace(VideoInfo.Title, "<[^>]*>", "");
                // Decoding runs again after the tag strip, so doubly escaped text resolves fully.
                // For example, "&amp;lt;" becomes "&lt;" in the first decode, survives the strip,
                // and becomes "<" here.
                try
                {
                    VideoInfo.Title = HttpUtility.HtmlDecode(VideoInfo.Title);
                }
                catch { }
                VideoInfo.Description = HttpUtility.HtmlDecode(getDicValue(Dic, "desc").ToString());
                VideoInfo.Description = Regex.Replace(VideoInfo.Description, "<[^>]*>", "");
                VideoInfo.Up = HttpUtility.HtmlDecode(getDicValue(Dic, "authorName").ToString());
                try
                {
                    // A missing pubTime gives "", which Convert.ToDateTime rejects, so the time
                    // falls back to 0. The HTML path uses the current time instead.
                    VideoInfo.BilibiliTime = Common.NewC.ConvertDateTimeInt(Convert.ToDateTime(getDicValue(Dic, "pubTime").ToString()));
                }
                catch
                {
                    VideoInfo.BilibiliTime = 0;
                }
                VideoInfo.UpImage = getDicValue(Dic, "face").ToString();
                // Addtime and LastUpdateTime both take the moment of parsing, not anything from
                // the response.
                VideoInfo.Addtime = NewC.ConvertDateTimeInt(DateTime.Now);
                VideoInfo.LastUpdateTime = NewC.ConvertDateTimeInt(DateTime.Now);
                VideoInfo.Img = getDicValue(Dic, "pic").ToString();
                VideoInfo.SubSort = getDicValue(Dic, "subTitle").ToString();
                // Maps subTitle to a Sort label through fixed case lists. Any unlisted value,
                // including an empty subTitle, falls to the default label.
                switch (VideoInfo.SubSort)
                {
                    case "星":
                    case "昇":
                    case "旅程":
                    case "天啟計畫":
                    case "噗":
                    case "誕生":
                    case "漫遊":
                    case "貳":
                        VideoInfo.Sort = "貓番";
                        break;
                    case "星河":
                    case "浪潮":
                    case "元年":
                    case "神話":
                    case "宇宙":
                    case "起源":
                    case "銀河":
                        VideoInfo.Sort = "狗番";
                        break;
                    case "自然":
                    case "星光":
                    case "月食":
                    case "奇點":
                    case "万古":
                        VideoInfo.Sort = "恐龍電影";
                        break;
                    case "Reason":
                    case "modest":
                    case "缘":
                    case "noonchill":
                    case "乐":
                    case "偶像觉醒祭":
                    case "Terror":
                    case "Hanako":
                    case "秩序":
                    case "笑":
                    case "裝劇場":
                    case "人类":
                    case "活力满点":
                        VideoInfo.Sort = "游戏";
                        break;
                    default: VideoInfo.Sort = "后端有木有啊"; break;
                }
                // Replaces the empty list set earlier. It must run after the title is cleaned,
                // because each part copies Title and derives Provinces from it.
                VideoInfo.DownLoadData = GetCidListForAPI(Dic, VideoInfo);
                return VideoInfo;
            }
            try
            {
                // Any one of the configured NeedLoginKeys appearing anywhere in the page marks it
                // as restricted, and the first hit ends the scan.
                bool NeedLogin = false;
                foreach (string key in PubliConfig.NeedLoginKeys)
                {
                    if (HtmlCode.Contains(key))
                    {
                        NeedLogin = true;
                        break;
                    }
                }
                if (NeedLogin)
                {
                    VideoInfo.Title = PubliConfig.BilibiliCookie == "" ? "需要登陸" : "無權查看正片";
                    VideoInfo.DownLoadData = new List<BilibiliPInfo>();
                    return VideoInfo;
                }
                // A page opening with this doctype is treated as an error page. Its whole text
                // becomes the exception message, which reaches the caller through the catch below.
                if (HtmlCode.StartsWith("<!DOCTYPE HTML PUBLIC"))
                {
                    throw new Exception(HtmlCode);
                }
                // Two attribute orders of the og:title meta tag are tried; the second runs only
                // when the first yields "".
                VideoInfo.Title = NewC.GetString(HtmlCode, "<meta data-vue-meta=\"true\" itemprop=\"name\" property=\"og:title\" name=\"title\" content=\"", "\">");
                if (VideoInfo.Title == "") VideoInfo.Title = NewC.GetString(HtmlCode, "<meta itemprop=\"name\" property=\"og:title\" name=\"title\" data-vue-meta=\"true\" content=\"", "\">");
                // The title is cut at "】_" when that sequence is present; otherwise it is cut at
                // "_".
                if (VideoInfo.Title.Contains("】_"))
                {
                    VideoInfo.Title = NewC.GetString(VideoInfo.Title, "", "】_");
                }
                else
                {
                    VideoInfo.Title = NewC.GetString(VideoInfo.Title, "", "_");
                }
                // Escaped ampersands are restored before the tag strip and entity decoding.
                // FormatFileName comes last here, whereas the API path applies it before stripping
                // tags.
                VideoInfo.Title = VideoInfo.Title.Replace("\\u0026", "&").Replace(" &amp; ", " & ").Replace("?.", "..").Trim();
                VideoInfo.Title = Regex.Replace(VideoInfo.Title, "<[^>]*>", "");
                try
                {
                    VideoInfo.Title = HttpUtility.HtmlDecode(VideoInfo.Title);
                }
                catch { }
                VideoInfo.Title = NewC.FormatFileName(VideoInfo.Title);
                VideoInfo.Description =  NewC.GetString(HtmlCode, "<div class=\"info open\" itemprop=\"description\" name=\"description\">", "</div>");
                VideoInfo.Description = Regex.Replace(VideoInfo.Description, "<[^>]*>", "");
                // UpSign is cut from the author block up to the first closing span, then stripped
                // of tags. It is cleared again below if the Mid check fails.
                VideoInfo.UpSign = NewC.GetString(HtmlCode, "<div class=\"user\" itemprop=\"author\" data-usercard-mid=\"", "</span>");
                VideoInfo.UpSign = Regex.Replace(VideoInfo.UpSign, "<[^>]*>", "");
                VideoInfo.Key = NewC.GetString(HtmlCode, "<meta data-vue-meta=\"true\" itemprop=\"keywords\" property=\"keywords\"  content=\"", "\">");
                VideoInfo.Up = NewC.GetString(HtmlCode, "<span data-usercard-mid=\"", "</div>");
                try
                {
                    VideoInfo.Mid = NewC.GetString(HtmlCode, "https://space.bilibili.com/", "\"");
                }
                catch { }
                // An Up value containing a site link is discarded, and any empty Up is then
                // replaced by the placeholder "未知".
                if (VideoInfo.Up.Contains("href=\"//www.bilibili.com/")) VideoInfo.Up = "";
                if (VideoInfo.Up == string.Empty) VideoInfo.Up = "未知";
                try
                {
                    // uploadDate must parse as an integer; a missing or non-numeric value stores
                    // the current time instead.
                    VideoInfo.BilibiliTime = Convert.ToInt64(NewC.GetString(HtmlCode, "\"uploadDate\":\"", "\""));
                }
                catch
                {
                    VideoInfo.BilibiliTime = NewC.ConvertDateTimeInt(DateTime.Now);
                }
                VideoInfo.LastUpdateTime = NewC.ConvertDateTimeInt(DateTime.Now);
                // Matches breadcrumb links, with group 1 holding the href path after the leading
                // slash. Sort and SubSort come from the second and third matches. With fewer
                // matches the index error is swallowed, which can leave Sort set while SubSort
                // stays unset.
                MatchCollection Sorts = Regex.Matches(HtmlCode, "<a class=\"crumb-item\" href=\"\\/([0-9A-Za-z\\/]*?)\" target=\"_blank\">(.*?)<\\/a>");
                try
                {
                    VideoInfo.Sort = Sorts[1].Groups[1].ToString();
                    VideoInfo.SubSort = Sorts[2].Groups[1].ToString();
                }
                catch{}
                try
                {
                    // A Mid that is not an integer throws, and the catch clears both UpSign and
                    // UpImage. A non-positive number skips the lookup but keeps UpSign.
                    if (Convert.ToInt64(VideoInfo.Mid) > 0)
                    {
                        GetUpImage(ref VideoInfo);
                    }
                }
                catch
                {
                    VideoInfo.UpSign = VideoInfo.UpImage = "";
                }
                // The marker embeds Av, so the match only succeeds when the initial state starts
                // with this same aid.
                VideoInfo.Img = NewC.GetString(HtmlCode, "window.__INITIAL_STATE__={\"aid\":" + Av.ToString() + ",\"bvid\":\"", "\",\"cid\":");
                VideoInfo.DownLoadData = GetCidList(HtmlCode, VideoInfo);
                return VideoInfo;
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// Returns "" for a missing key, so callers can call ToString without checking for the key
        /// first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static object getDicValue(Dictionary<string, object> Dic, string key)
        {
            if (Dic.ContainsKey(key))
            {
                return Dic[key];
            }
            else
            {
                return "";
            }
        }



        /// <summary>
        /// Builds one part per value in Dic["list"], and each value must hold cid, page and part.
        /// PName is "page - part", so page 2 with part "OP" gives "2 - OP". A missing list, or a
        /// list that is not an object, throws to ParseData's caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static List<BilibiliPInfo> GetCidListForAPI(Dictionary<string, object> Dic, BilibiliVideo VideoInfo)
        {
            List<BilibiliPInfo> BilibiliPInfos = new List<BilibiliPInfo>();

            foreach (KeyValuePair<string, object> item in Dic["list"] as Dictionary<string, object>)
            {
                Dictionary<string, object> Temp = item.Value as Dictionary<string, object>;
                BilibiliPInfos.Add
                (
                    new BilibiliPInfo()
                    {
                        Av = VideoInfo.Av,
                        Cid = Convert.ToInt32(Temp["cid"]),
                        PName = Temp["page"] + " - " + Temp["part"].ToString(),
                        Name = VideoInfo.Title,
                        Provinces = NewC.GetProvinces(VideoInfo.Title),
                        P = Convert.ToDouble(Temp["page"])
                    }
                );
            }
            return BilibiliPInfos;
        }



        /// <summary>
        /// Tries four sources in order and returns the first that yields parts: the initial-state
        /// JSON's videoData.pages, a part-then-cid regex, a cid-page-from-part regex, and finally a
        /// script list regex. Only the last stage can make HTTP requests, and it always returns at
        /// least one entry.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static List<BilibiliPInfo> GetCidList(string HtmlCode, BilibiliVideo VideoInfo)
        {
            List<BilibiliPInfo> BilibiliPInfos = new List<BilibiliPInfo>();

            // If the start marker is not found, the extraction is empty and js is just "}", which
            // skips JSON parsing.
            string js = NewC.GetString(HtmlCode, "__INITIAL_STATE__=", ";(function", false, 0) + "}";
            Dictionary<string, object> state = null;
            if (js != "}")
            {
                state = Common.JsonToDictionary.JSONToObject<Dictionary<string, object>>(js);
            }
            if (state != null)
            {
                // state must contain videoData with a pages array; otherwise the lookup or cast
                // throws into ParseData's catch, which rethrows it.
                foreach (Dictionary<string, object> p in (state["videoData"] as Dictionary<string, object>)["pages"] as System.Collections.ArrayList)
                {
                    BilibiliPInfos.Add
                    (
                        new BilibiliPInfo()
                        {
                            Av = VideoInfo.Av,
                            Cid = Convert.ToInt32(p["cid"]),
                            PName = p["page"] + " - " + p["part"].ToString(),
                            Name = VideoInfo.Title,
                            Provinces = NewC.GetProvinces(VideoInfo.Title),
                            P = Convert.ToDouble(p["page"])
                        }
                    );
                }
                return BilibiliPInfos;
            }
            MatchCollection mcs = Regex.Matches(HtmlCode, "part\":\"(.*?)\",\"cid\":(.*?),", RegexOptions.None);
            if (mcs.Count > 0)
            {
                // P is the match order starting at 1, not a page number read from the page.
                int index = 1;
                foreach (Match item in mcs)
                {
                    BilibiliPInfos.Add
                    (
                        new BilibiliPInfo()
                        {
                            Av = VideoInfo.Av,
                            Cid = Convert.ToInt32(item.Groups[2].Value),
                            PName = HttpUtility.HtmlDecode(item.Groups[1].Value),
                            Name = VideoInfo.Title,
                            Provinces = NewC.GetProvinces(VideoInfo.Title),
                            P = index++
                        }
                    );
                }
                return BilibiliPInfos;
            }
            mcs = Regex.Matches(HtmlCode, "\"cid\":(.*?),\"page\":(.*?),\"from\":\"(.*?)\",\"part\":\"(.*?)\"");
            if (mcs.Count > 0)
            {
                int index = 1;
                foreach (Match item in mcs)
                {
                    BilibiliPInfos.Add
                    (
                        new BilibiliPInfo()
                        {
                            Av = VideoInfo.Av,
                            Cid = Convert.ToInt32(item.Groups[1].Value),
                            PName = HttpUtility.HtmlDecode(string.Format("P{0}：{1}", index, NewC.ToGB2312(item.Groups[4].Value))),
                            Name = VideoInfo.Title,
                            Provinces = NewC.GetProvinces(VideoInfo.Title),
                            P = index++
                        }
                    );
                }
                return BilibiliPInfos;
            }
            // Reads named groups part and cid from a script-style list. With no match, the page
            // itself is searched for a single cid, and one part with P = 1 is returned.
            mcs = Regex.Matches(HtmlCode, @"list:\[.*?part:""(?'part'.*?)"".*?\},.*?"".*?"",cid:(?'cid'.*?),""");
            if (mcs.Count == 0)
            {
                string PName = "";
                int Cid = GetCidForHtmlCodeOrUrl(HtmlCode, VideoInfo.Av, out PName);
                BilibiliPInfos.Add(
                    new BilibiliPInfo()
                    {
                        Av = VideoInfo.Av,
                        Cid = Cid,
                        PName = PName,
                        Name = VideoInfo.Title,
                        Provinces = NewC.GetProvinces(VideoInfo.Title),
                        P = 1
                    }
                );
            }
            else
            {
                int index = 1;
                foreach (Match m in mcs)
                {
                    // A PName from the lookup wins; when it stays "", the converted regex part
                    // text is used instead.
                    string PName = "";
                    int Cid = GetCidForHtmlCodeOrUrl(string.Format("https://www.bilibili.com/video/av{0}", m.Groups["cid"].Value), VideoInfo.Av, out PName);
                    BilibiliPInfos.Add(
                        new BilibiliPInfo()
                        {
                            Av = VideoInfo.Av,
                            Cid = Cid,
                            PName = PName == "" ? NewC.ToGB2312(m.Groups["part"].Value) : PName,
                            Name = VideoInfo.Title,
                            Provinces = NewC.GetProvinces(VideoInfo.Title),
                            P = index++
                        }
                    );
                }
            }
            return BilibiliPInfos;
        }



        /// <summary>
        /// Returns a cid, or 0 when every strategy fails. Any exception is swallowed, so PName can
        /// be set even though Id stays 0. Strategies run in order: an s_cid= value, three cid
        /// patterns on the lowercased text (fetched first when it starts with http), then the view
        /// API's redirect.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static int GetCidForHtmlCodeOrUrl(string HtmlCodeOrUrl, int Av, out string PName)
        {
            PName = "";
            int Id = 0;
            try
            {
                try
                {
                    Id = Convert.ToInt32(NewC.GetString(HtmlCodeOrUrl, "s_cid=", ""));
                }
                catch { }
                // A positive s_cid= value ends the search at once, without any fetch.
                if (Id > 0) return Id;
                if (HtmlCodeOrUrl.StartsWith("http"))
                {
                    HtmlCodeOrUrl = NewC.GET_HTTP(HtmlCodeOrUrl, PubliConfig.BilibiliCookie);
                }

                // TryParse leaves Id at 0 when a pattern is absent or not numeric, which lets each
                // later pattern run.
                int.TryParse(NewC.GetString(HtmlCodeOrUrl.ToLower(), "\"cid\":", ","), out Id);
                
                if (Id == 0) int.TryParse(NewC.GetString(HtmlCodeOrUrl.ToLower(), "aid=\"" + Av + "\" cid=\"", "\""), out Id);
               
                if (Id == 0) int.TryParse(NewC.GetString(HtmlCodeOrUrl.ToLower(), ";cid=", "&"), out Id);
             
                if (Id == 0)
                {
                    // Only a non-empty redirect target continues. Its bvid query value feeds the
                    // pagelist call, whose first page supplies PName, and then the playurl POST,
                    // whose data.cid supplies the result.
                    string redirectUrl = NewC.Get302Url(string.Format("{0}://api.bilibili.com/x/web-interface/view?aid={1}", PubliConfig.HttpProt, Av));
                    if (redirectUrl != "")
                    {
                        string bvid = NewC.GetString(redirectUrl, "bvid=", "");
                        string json = NewC.GET_HTTP(string.Format("{0}://api.bilibili.com/x/player/pagelist?bvid={1}&jsonp=json", PubliConfig.HttpProt, bvid), "");
                        Dictionary<string, object> dic = Common.JsonToDictionary.JSONToObject<Dictionary<string, object>>(json);
                        PName = (((dic["data"] as Dictionary<string, object>)["pages"] as ArrayList)[0] as Dictionary<string, object>)["part"].ToString();
                        PName = HttpUtility.HtmlDecode(PName);
                        json = NewC.POST_HTTP(string.Format("{0}://interface.bilibili.com/v2/playurl", PubliConfig.HttpProt), string.Format("bvid={0}&ep_id=0&quality=16&userid=0&cid=0", bvid), "");
                        dic = Common.JsonToDictionary.JSONToObject<Dictionary<string, object>>(json);
                        Id = Convert.ToInt32((dic["data"] as Dictionary<string, object>)["cid"]);
                    }
                }
            }
            catch { }

            return Id;
        }


        /// <summary>
        /// Posts Mid to the card endpoint with the cookie and language headers and copies card.face
        /// into UpImage. Any failure is swallowed and leaves UpImage as it was.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void GetUpImage(ref BilibiliVideo VideoInfo)
        {
            try
            {
                using WebClient wc = new WebClient();
                wc.Encoding = Encoding.UTF8;
                wc.Headers.Set("Accept-Language", PubliConfig.Accept_Language);
                wc.Headers.Set("Accept", "application/x-www-form-urlencoded");
                wc.Headers.Set("Cookie", PubliConfig.BilibiliCookie);
                string json = wc.UploadString(string.Format("{0}://api.bilibili.com/x/web-interface/card", PubliConfig.HttpProt), "POST", string.Format("mid={0}&jsonp=jsonp", VideoInfo.Mid));
                Dictionary<string, object> dic = Common.JsonToDictionary.JSONToObject<Dictionary<string, object>>(json);
                VideoInfo.UpImage = (dic["card"] as Dictionary<string, object>)["face"].ToString();
            }
            catch { }
        }



        /// <summary>
        /// Entries with both ep_id and season_id get their cid from
        /// Bilibili.getAnimeCIDForAnimeIDAndEpisodeID. When that yields 0, the first downloaded
        /// part's cid is used, then the given Cid; other entries return Cid unchanged. For example,
        /// a lookup of 0 with an empty DownLoadData and Cid 55 returns 55.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int formatCID(int Cid, BilibiliVideo VideoInfo, Dictionary<string, object> Temp)
        {
            int givenCid = Cid;
            if (Temp.ContainsKey("ep_id") && Temp.ContainsKey("season_id"))
            {
                Cid = Bilibili.getAnimeCIDForAnimeIDAndEpisodeID(Convert.ToInt32(Temp["ep_id"]), Convert.ToInt32(Temp["season_id"]));
                if (Cid == 0 && VideoInfo.DownLoadData.Count > 0)
                {
                    Cid = VideoInfo.DownLoadData[0].Cid;
                }
                if (Cid == 0) Cid = givenCid;
            }
            return Cid;
        }
    }
}
