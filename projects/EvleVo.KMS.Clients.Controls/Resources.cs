using System.Drawing;

namespace EvleVo.KMS.Clients.Controls
{
    // Written for the build: the pictures the style editors' tooltips show; no image files came with
    // the source, so they are blank like the images of the client's shared Resources.
    internal class Resources
    {
        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }

        public static Bitmap AuthorBetweenSign { get { return Blank(); } }
        public static Bitmap AuthorOmit { get { return Blank(); } }
        public static Bitmap AuthorReplaceText { get { return Blank(); } }
        public static Bitmap CityReplaceText { get { return Blank(); } }
        public static Bitmap FamilyNameAndName { get { return Blank(); } }
        public static Bitmap FamilyNameCommaAndName { get { return Blank(); } }
        public static Bitmap FamilyNameSpaceAndName { get { return Blank(); } }
        public static Bitmap FirstLetterAndSpace { get { return Blank(); } }
        public static Bitmap FirstLetterAndSpot { get { return Blank(); } }
        public static Bitmap FirstLetterCapitalization { get { return Blank(); } }
        public static Bitmap LastAuthorSign { get { return Blank(); } }
        public static Bitmap NameAndFamilyName { get { return Blank(); } }
        public static Bitmap NameKeepOld { get { return Blank(); } }
        public static Bitmap PressReplaceText { get { return Blank(); } }
        public static Bitmap RefListShowAuthor { get { return Blank(); } }
        public static Bitmap TitleReplace { get { return Blank(); } }
    }
}
