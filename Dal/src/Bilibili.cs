using Common;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dal
{
    public static class Bilibili
    {
        /// <summary>
        /// The cid of the season's episode whose id is EpisodeID, from the site; 0 when none
        /// matches or the reply can't be read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int getAnimeCIDForAnimeIDAndEpisodeID(int EpisodeID, int SeasonID)
        {
            try
            {
                string json = NewC.GET_HTTP(string.Format("{0}://api.bilibili.com/pgc/view/web/season?season_id={1}", PubliConfig.HttpProt, SeasonID), PubliConfig.BilibiliCookie);
                Dictionary<string, object> dic = JsonToDictionary.JSONToObject<Dictionary<string, object>>(json);
                foreach (Dictionary<string, object> episode in (dic["result"] as Dictionary<string, object>)["episodes"] as ArrayList)
                {
                    if (Convert.ToInt32(episode["id"]) == EpisodeID)
                    {
                        return Convert.ToInt32(episode["cid"]);
                    }
                }
            }
            catch { }
            return 0;
        }
    }
}
