using System.Collections.Generic;
using System.Text;

namespace RichTextSubstringHelper
{
    /// <summary>
    /// Walks a rich-text string one visible character at a time. Tags ("&lt;b&gt;",
    /// "&lt;color=#fff&gt;", "&lt;/b&gt;") are copied as they are met and never counted;
    /// GetRichText returns what has been read so far with the tags still open closed.
    /// A tag with no closing tag later in the text (e.g. "&lt;br&gt;", "&lt;sprite=1&gt;") is not
    /// closed. A '&lt;' with no '&gt;' after it is an ordinary character.
    /// </summary>
    class RichTextSubStringMaker
    {
        readonly string originalText;
        int index = 0;
        readonly StringBuilder builder = new StringBuilder();
        readonly List<RichTextTag> openTags = new List<RichTextTag>();

        public RichTextSubStringMaker(string text)
        {
            originalText = text ?? "";
        }

        /// <summary>
        /// True while any text, visible or tag, is left to read.
        /// </summary>
        public bool IsConsumable()
        {
            return index < originalText.Length;
        }

        /// <summary>
        /// Reads the tags at the current position and then one visible character. Returns true when
        /// a visible character was read, false when only tags (or nothing) were left.
        /// </summary>
        public bool Consume()
        {
            while (index < originalText.Length && originalText[index] == '<')
            {
                int close = originalText.IndexOf('>', index + 1);
                if (close < 0)
                {
                    break;
                }
                consumeTag(originalText.Substring(index, close - index + 1));
                index = close + 1;
            }

            if (index >= originalText.Length)
            {
                return false;
            }

            // A surrogate pair is one visible character.
            int length = (char.IsHighSurrogate(originalText[index]) && index + 1 < originalText.Length
                          && char.IsLowSurrogate(originalText[index + 1])) ? 2 : 1;
            builder.Append(originalText, index, length);
            index += length;
            return true;
        }

        /// <summary>
        /// The text read so far, with every still-open tag closed (innermost first).
        /// </summary>
        public string GetRichText()
        {
            StringBuilder result = new StringBuilder(builder.ToString());
            for (int i = openTags.Count - 1; i >= 0; i--)
            {
                result.Append(openTags[i].endTag);
            }
            return result.ToString();
        }

        void consumeTag(string tag)
        {
            builder.Append(tag);
            string inner = tag.Substring(1, tag.Length - 2).Trim();
            if (inner.StartsWith("/"))
            {
                string name = tagName(inner.Substring(1));
                for (int i = openTags.Count - 1; i >= 0; i--)
                {
                    if (openTags[i].tagName == name)
                    {
                        openTags.RemoveAt(i);
                        break;
                    }
                }
                return;
            }
            if (inner.EndsWith("/"))
            {
                return;
            }
            string openName = tagName(inner);
            if (openName.Length > 0 && originalText.IndexOf("</" + openName, index + tag.Length, System.StringComparison.OrdinalIgnoreCase) >= 0)
            {
                openTags.Add(new RichTextTag { tagName = openName });
            }
        }

        // "color=#fff" gives "color", "font=\"A\" x" gives "font", "/b" after the slash gives "b".
        static string tagName(string inner)
        {
            int end = 0;
            while (end < inner.Length && inner[end] != '=' && inner[end] != ' ' && inner[end] != '>')
            {
                end++;
            }
            return inner.Substring(0, end).Trim().ToLowerInvariant();
        }
    }
}
