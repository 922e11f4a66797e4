/*
 * Adds string extensions that cut or measure rich-text strings by driving a RichTextSubStringMaker
 * one Consume call at a time.
 */
namespace RichTextSubstringHelper
{
    public static class StringExt
    {
        public static string RichTextSubString(this string text, int length)
        {
            var maker = new RichTextSubStringMaker(text);
            // Calls Consume exactly length times without checking IsConsumable first.
            for(int i = 0; i < length; ++i) maker.Consume();
            return maker.GetRichText();
        }

        public static int RichTextLength(this string text)
        {
            var maker = new RichTextSubStringMaker(text);

            var length = 0;
            while (maker.IsConsumable())
            {
                // Only the steps for which Consume returns true add to the length.
                if (maker.Consume()) length++;
            }

            return length;
        }
    }

    class RichTextTag
    {
        public string tagName;
        /// <summary>
        /// Builds the closing tag, e.g. tagName "b" gives "&lt;/b&gt;".
        /// </summary>
        public string endTag => "</" + tagName + ">";
    }
}
