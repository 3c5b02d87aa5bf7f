// Stand-in for the SocialConnector plugin (not its code): there is no phone share sheet here, so it
// prints what it would share.
using System;

namespace SocialConnector
{
    public static class SocialConnector
    {
        public static void Share(string text, string url, string imagePath)
        {
            Console.WriteLine("share: " + text + " " + url + " " + imagePath);
        }
    }
}
