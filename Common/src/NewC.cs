using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Common
{
    /// <summary>
    /// Shared text, time and HTTP helpers.
    /// </summary>
    public static class NewC
    {
        /// <summary>
        /// The text between the first StartStr at or after StartIndex and the next EndStr after it.
        /// StartStr "" means from StartIndex, EndStr "" means to the end; "" when a marker is not
        /// found.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetString(string Str, string StartStr, string EndStr, bool IgnoreCase = false, int StartIndex = 0)
        {
            StringComparison Comparison = IgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            int Start = StartIndex;
            if (StartStr != "")
            {
                Start = Str.IndexOf(StartStr, StartIndex, Comparison);
                if (Start < 0) return "";
                Start += StartStr.Length;
            }
            if (EndStr == "") return Str.Substring(Start);
            int End = Str.IndexOf(EndStr, Start, Comparison);
            if (End < 0) return "";
            return Str.Substring(Start, End - Start);
        }

        /// <summary>
        /// Replaces each character that a file name can't hold with "_". "&lt;" and "&gt;" stay,
        /// since callers strip tags afterwards.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FormatFileName(string Name)
        {
            return Regex.Replace(Name, "[\\\\/:*?\"|]", "_");
        }

        /// <summary>
        /// Unix seconds of Time, read as local time.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int ConvertDateTimeInt(DateTime Time)
        {
            return (int)new DateTimeOffset(DateTime.SpecifyKind(Time, DateTimeKind.Local)).ToUnixTimeSeconds();
        }

        /// <summary>
        /// The region named in a "僅限…地區" or "仅限…地区" note of the title; "" when there is none.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetProvinces(string Title)
        {
            string Provinces = GetString(Title, "僅限", "地區");
            return Provinces != "" ? Provinces : GetString(Title, "仅限", "地区");
        }

        /// <summary>
        /// Replaces each \uXXXX escape by its character.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ToGB2312(string Text)
        {
            return Regex.Replace(Text, "\\\\u([0-9a-fA-F]{4})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
        }

        /// <summary>
        /// A GET; the body, or "" when the request fails.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GET_HTTP(string Url, string Cookie)
        {
            try
            {
                using WebClient wc = NewWebClient(Cookie);
                return wc.DownloadString(Url);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// A form POST; the body, or "" when the request fails.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string POST_HTTP(string Url, string Data, string Cookie)
        {
            try
            {
                using WebClient wc = NewWebClient(Cookie);
                wc.Headers.Set("Content-Type", "application/x-www-form-urlencoded");
                return wc.UploadString(Url, "POST", Data);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// A GET that does not follow redirects: the Location of a redirect reply, else "".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string Get302Url(string Url)
        {
            try
            {
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(Url);
                Request.AllowAutoRedirect = false;
                using (HttpWebResponse Response = (HttpWebResponse)Request.GetResponse())
                {
                    int Status = (int)Response.StatusCode;
                    return Status >= 300 && Status < 400 ? Response.Headers["Location"] ?? "" : "";
                }
            }
            catch
            {
                return "";
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static WebClient NewWebClient(string Cookie)
        {
            WebClient wc = new WebClient();
            wc.Encoding = Encoding.UTF8;
            wc.Headers.Set("Cookie", Cookie);
            wc.Headers.Set("Accept-Language", PubliConfig.Accept_Language);
            return wc;
        }
    }
}
