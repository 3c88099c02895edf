// Stand-in for the video site's servers, which can't be had here. It is reached as an HTTP
// proxy: the library's calls name the site's own hosts, and every reply is computed from the
// request's path and data and from site.json (users, videos with their pages, seasons with their
// episodes).
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Hosting;
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace Site
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Start(args.Length > 0 ? args[0] : "http://127.0.0.1:5090").WaitForShutdown();
        }

        /// <summary>
        /// Starts the stand-in on Url and returns the running app.
        /// </summary>
        public static WebApplication Start(string Url)
        {
            JsonNode site = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "site.json")));
            JsonNode Find(string List, string Key, string Value) =>
                site[List].AsArray().FirstOrDefault(item => item[Key].ToString() == Value);

            WebApplication app = WebApplication.Create();
            app.Urls.Add(Url);

            // The caller sends no Content-Type, so the raw body is read as a query string.
            app.MapPost("/x/web-interface/card", async (HttpRequest Request) =>
            {
                string body = await new StreamReader(Request.Body).ReadToEndAsync();
                JsonNode user = Find("users", "mid", QueryHelpers.ParseQuery(body)["mid"]);
                return user == null ? Results.Json(new { code = -404 }) : Results.Json(new { card = user });
            });
            app.MapGet("/x/web-interface/view", (string aid) =>
            {
                JsonNode video = Find("videos", "aid", aid);
                return video == null ? Results.NotFound() : Results.Redirect($"http://www.bilibili.com/video/av{aid}?bvid={video["bvid"]}");
            });
            app.MapGet("/x/player/pagelist", (string bvid) =>
            {
                JsonNode video = Find("videos", "bvid", bvid);
                return video == null ? Results.NotFound() : Results.Json(new { data = new { pages = video["pages"] } });
            });
            app.MapPost("/v2/playurl", async (HttpRequest Request) =>
            {
                JsonNode video = Find("videos", "bvid", (await Request.ReadFormAsync())["bvid"]);
                return video == null ? Results.NotFound() : Results.Json(new { data = new { cid = video["pages"][0]["cid"] } });
            });
            app.MapGet("/pgc/view/web/season", (string season_id) =>
            {
                JsonNode season = Find("seasons", "season_id", season_id);
                return season == null ? Results.Json(new { code = -404 }) : Results.Json(new { result = new { episodes = season["episodes"] } });
            });

            app.Start();
            return app;
        }
    }
}
