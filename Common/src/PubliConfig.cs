namespace Common
{
    /// <summary>
    /// The settings a host sets before it calls the library.
    /// </summary>
    public static class PubliConfig
    {
        /// <summary>
        /// The site's login cookie; "" means no login.
        /// </summary>
        public static string BilibiliCookie = "";

        /// <summary>
        /// Page markers that mean the page needs a login.
        /// </summary>
        public static string[] NeedLoginKeys = new string[] { "需要登录", "会员专享" };

        public static string Accept_Language = "zh-CN,zh;q=0.9";

        /// <summary>
        /// The scheme of the site's API calls.
        /// </summary>
        public static string HttpProt = "https";
    }
}
