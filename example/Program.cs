using Common;
using Dal;
using Mode;
using System;
using System.IO;

namespace Example
{
    /// <summary>
    /// Reads a saved video page (or, with "api", an API reply) and prints what the library makes
    /// of it: dotnet run --project example -- FILE AV [api]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: FILE AV [api]");
                return 2;
            }
            PubliConfig.BilibiliCookie = Environment.GetEnvironmentVariable("BILIBILI_COOKIE") ?? PubliConfig.BilibiliCookie;
            PubliConfig.HttpProt = Environment.GetEnvironmentVariable("HTTP_PROT") ?? PubliConfig.HttpProt;

            BilibiliVideo video = Data.ParseData(File.ReadAllText(args[0]), int.Parse(args[1]), args.Length > 2 && args[2] == "api");

            Console.WriteLine("Title:    " + video.Title);
            Console.WriteLine("Up:       " + video.Up);
            Console.WriteLine("Avatar:   " + video.UpImage);
            Console.WriteLine("Time:     " + video.BilibiliTime);
            Console.WriteLine("Category: " + video.Sort + " / " + video.SubSort);
            Console.WriteLine("Img:      " + video.Img);
            foreach (BilibiliPInfo part in video.DownLoadData)
            {
                Console.WriteLine("P{0}  {1}  cid {2}  {3}", part.P, part.PName, part.Cid, part.Provinces);
            }
            return 0;
        }
    }
}
