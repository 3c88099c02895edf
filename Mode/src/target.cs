/*
 * Pairs an ID and key with an image URL and a click URL.
 */
namespace Mode
{
    public class target
    {
        public int ID { get; set; }

        public string Key { get; set; }

        public string imgUrl { get; set; }

        public string clickUrl { get; set; }
    }
}
