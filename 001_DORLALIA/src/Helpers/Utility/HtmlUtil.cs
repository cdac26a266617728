/*
 * Converts HTML fragments to plain text in three styles, wraps plain text as HTML paragraphs, and
 * rewrites HTML so that tables, cells and lists carry row, cell and data-list attributes that can
 * later be turned back. Each plain-text path first replaces chosen tags, then removes every
 * remaining tag with a lazy regex and HTML-decodes the rest. It ends in Summarize when a nonzero
 * maxLength is given. PrepareHTML and RestoreHTML both split the input with TokenizeHTML, edit the
 * token list in place in one pass, and join it again with DetokenizeHTML. The linefeed and
 * JavaScript helpers handle both real CR/LF characters and the two-character backslash escapes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices.ComTypes;

namespace DORLALIA.Helpers.Utility
{
    public static class HtmlUtil
    {
        /// <summary>
        /// Kinds of list kept on the list stack in PrepareHTML; that method only pushes Ordered and
        /// Unordered, never None.
        /// </summary>
        public enum HTMLListType
        {
            None,
            Ordered,
            Unordered
        }
        
        /// <summary>
        /// Cuts text longer than maxLength to maxLength - 3 characters plus "...", so the result is
        /// exactly maxLength long: "abcdefghij" with maxLength 8 gives "abcde...". Null becomes an
        /// empty string. Whenever truncation happens, maxLength must be at least 3, or the
        /// Substring length is negative and it throws; the Strip methods below call it only for a
        /// nonzero maxLength.
        /// </summary>
        public static string Summarize(string text, int maxLength)
        {
            string summary = text == null ? "" : text.ToString();
            if (summary.Length > maxLength)
            {
                summary = summary.Substring(0, maxLength - 3) + "...";
            }

           return summary;
        }
        
        /// <summary>
        /// Each "&lt;li&gt;" becomes a space so list items stay apart once the tags are gone. The
        /// regex "&lt;.*?&gt;" removes from each "&lt;" to the nearest "&gt;", but since "." does
        /// not match "\n", a tag split over lines survives. A maxLength of 0 means no limit.
        /// </summary>
        public static string StripTags(String sourceData, int maxLength = 0)
        {
            string displayText = String.Empty;
            if (sourceData != null)
            {
                // Replace specific markup before stripping
                displayText = sourceData.Replace("<li>", " "); 

                // Strip out HTML and decode remaining string
                displayText = Regex.Replace(displayText, "<.*?>", String.Empty);
                // Decoding must come after the tag regex. Otherwise encoded "&lt;" text would turn
                // into "<" and then be stripped as if it were a tag.
                displayText = System.Web.HttpUtility.HtmlDecode(displayText);
            }
           return maxLength == 0 ? displayText : Summarize(displayText, maxLength);
        }

        /// <summary>
        /// Like StripTags but without the "&lt;li&gt;" spacing, and it flattens whitespace: "\n"
        /// becomes a space while "\r" and "\t" are dropped, so "a\r\nb" gives "a b" and "a\tb"
        /// gives "ab". Entities are decoded last, so a newline written as an entity stays in the
        /// output.
        /// </summary>
        public static string StripTagsAndFormat(String sourceData, int maxLength = 0)
        {
            string displayText = String.Empty;
            if (sourceData != null)
            {
                // Strip out HTML and decode remaining string
                displayText = Regex.Replace(sourceData, "<.*?>", String.Empty);
                displayText = displayText.Replace("\n", " ");
                displayText = displayText.Replace("\r", String.Empty);
                displayText = displayText.Replace("\t", String.Empty);
                displayText = System.Web.HttpUtility.HtmlDecode(displayText);
                
            }
            return maxLength == 0 ? displayText : Summarize(displayText, maxLength);
        }

        /// <summary>
        /// Plain text that keeps layout: closing headings, "&lt;/p&gt;" and the listed &lt;br&gt;
        /// spellings become newlines, items of each "&lt;ol&gt;" are numbered, other items get "*
        /// ", and "&lt;p&gt;" becomes a tab. Tag matches are exact and case-sensitive, so variants
        /// such as "&lt;br &gt;" or "&lt;/P&gt;" are only removed by the final regex, with no
        /// newline added.
        /// </summary>
        public static string StripTagsAndKeepFormat(String sourceData, int maxLength = 0)
        {
            string displayText = String.Empty;
            if (sourceData != null)
            {
                displayText = sourceData.Replace("</h1>", "\n");
                displayText = displayText.Replace("</h2>", "\n");
                displayText = displayText.Replace("</h3>", "\n");
                displayText = displayText.Replace("</h4>", "\n");
                displayText = displayText.Replace("</h5>", "\n");
                displayText = displayText.Replace("</h6>", "\n");
                displayText = displayText.Replace("<br />", "\n");
                displayText = displayText.Replace("<br/>", "\n");
                displayText = displayText.Replace("<br>", "\n");
                displayText = displayText.Replace("<BR>", "\n");
                displayText = displayText.Replace("<BR/>", "\n");
                displayText = displayText.Replace("</p>", "\n");

                // Numbering runs before the generic "<li>" replacement below, which would
                // otherwise turn every item into a bullet. Trace for
                // "<ol><li>A</li><li>B</li></ol>": endIndex starts at 24. The first rewrite gives
                // "1. A</li><li>B</li></ol>", five characters shorter, so endIndex becomes 19. The
                // second gives "1. A</li>2. B</li></ol>" and endIndex 18, which is where "</ol>"
                // now sits. The later replacements then yield "1. A\n2. B\n".
                int index = 0;
                while (displayText.IndexOf("<ol>", index) >= 0)
                {
                    // endIndex is found before any items are replaced, and moved with each
                    // replacement that changes the string length. A list with no "</ol>" runs to
                    // the end of the text.
                    int endIndex = displayText.IndexOf("</ol>", index);
                    if (endIndex < 0)
                        endIndex = displayText.Length;
                    // The item search starts from index, not from the "<ol>" just found, and only
                    // items before endIndex are numbered; items after it are left for the bullet
                    // replacement.
                    index = displayText.IndexOf("<li>", index);
                    int itemNumber = 0;
                    while (index >= 0 && index < endIndex)
                    {
                        itemNumber++;
                        int length = displayText.Length;
                        // Rebuilds the text with this item's "<li>" replaced by its number and ".
                        // ". Any "<ol>" before the item is also removed from the prefix, which is
                        // why endIndex moves by the measured length change: 1 without an "<ol>", 5
                        // with one.
                        displayText = displayText.Substring(0, index).Replace("<ol>", "") + itemNumber + ". " + displayText.Substring(index + "<li>".Length);
                        endIndex -= length - displayText.Length;
                        index = displayText.IndexOf("<li>", index);
                    }
                    // The outer search resumes from the "</ol>" position, capped at the
                    // current length, so the next "<ol>" is looked for after this list.
                    index = displayText.Length > endIndex ? endIndex : displayText.Length;
                }

                displayText = displayText.Replace("<ul>", "");
                displayText = displayText.Replace("</ul>", "");
                displayText = displayText.Replace("<ol>", "");
                displayText = displayText.Replace("</ol>", "");
                // Items not numbered above, including every "<ul>" item, become "* " bullets, and
                // each "</li>" ends a line.
                displayText = displayText.Replace("<li>", "* ");
                displayText = displayText.Replace("</li>", "\n");
                // Each paragraph starts with a tab and ends with the newline put in for "</p>"
                // above.
                displayText = displayText.Replace("<p>", "\t");
                displayText = displayText.Replace("</p>", "");

                // Strip out all tags and decode the remaining string
                displayText = Regex.Replace(displayText, "<.*?>", String.Empty);
                displayText = System.Web.HttpUtility.HtmlDecode(displayText);
            }
           return maxLength == 0 ? displayText : Summarize(displayText, maxLength);
        }

        /// <summary>
        /// HtmlEncode, when asked for, runs first so that the "&lt;br/&gt;" tags added afterwards
        /// are not escaped. Each "\n" becomes "&lt;br/&gt;" ("\r" is kept), and the whole text is
        /// wrapped in one paragraph. With defaults, "a&lt;b\nc" gives
        /// "&lt;p&gt;a&amp;lt;b&lt;br/&gt;c&lt;/p&gt;". With preserveNewline, the newlines stay
        /// after each "&lt;br/&gt;" and after "&lt;/p&gt;".
        /// </summary>
        public static string EncodeFormatting(String sourceData, bool convertTags = true, bool includeParagraph = true, bool preserveNewline = false)
        {
            string displayText = String.Empty;
            if (sourceData != null)
            {
                if (convertTags)
                    displayText = System.Web.HttpUtility.HtmlEncode(sourceData);
                else
                    displayText = sourceData;
                displayText = displayText.Replace("\n", preserveNewline ? "<br/>\n" : "<br/>");
            }
            // The paragraph wrap also runs for null input, which then yields "<p></p>".
            if (includeParagraph)
            {
                displayText = preserveNewline ? "<p>" + displayText + "</p>\n" : "<p>" + displayText + "</p>";
            }
            return displayText;
        }

        /// <summary>
        /// Removes both real CR/LF characters and the two-character escapes backslash-r and
        /// backslash-n. Any backslash followed by n loses both characters, so "C:\new" gives
        /// "C:ew".
        /// </summary>
        public static string StripLinefeeds(string html)
        {
            string backslash = "\\";
            string workingHTML = "";

            workingHTML = html.Replace(backslash + 'r', "");
            workingHTML = workingHTML.Replace(backslash + 'n', "");
            workingHTML = workingHTML.Replace("\r", "");
            workingHTML = workingHTML.Replace("\n", "");

            return workingHTML;
        }

        /// <summary>
        /// Handles the same two kinds of linefeed as StripLinefeeds, but each LF, real or escaped,
        /// becomes "&lt;br/&gt;" while CR is dropped, so "\r\n" yields a single "&lt;br/&gt;".
        /// </summary>
        public static string EncodeLinefeeds(string html)
        {
            string backslash = "\\";
            string workingHTML = "";

            workingHTML = html.Replace(backslash + 'r', "");
            workingHTML = workingHTML.Replace(backslash + 'n', "<br/>");
            workingHTML = workingHTML.Replace("\r", "");
            workingHTML = workingHTML.Replace("\n", "<br/>");

            return workingHTML;
        }

        /// <summary>
        /// Splits HTML into tokens without dropping any character, so DetokenizeHTML rebuilds the
        /// input exactly. A "&lt;" or "\n" closes the pending text and starts a new token, and
        /// "&gt;" ends the token it is in, so a newline leads the token after it.
        /// "&lt;p&gt;Hi\nthere&lt;/p&gt;" gives "&lt;p&gt;", "Hi", "\nthere", "&lt;/p&gt;". A
        /// "&gt;" with nothing pending starts a text token instead of ending one, and a tag broken
        /// by a newline is split in two.
        /// </summary>
        public static List<string> TokenizeHTML(string html)
        {
            List<string> tokenList = new List<string>();
            string testString = "";

            foreach (char c in html)
            {
                switch (c)
                {
                    case '>':
                        {
                            if (testString != "")
                            {
                                testString += c;
                                tokenList.Add(testString);
                                testString = "";
                            }
                            else
                            {
                                testString += c;
                            }
                        }
                        break;
                    case '<':
                        {
                            if (testString != "")
                            {
                                tokenList.Add(testString);
                                testString = "";
                                testString += c;
                            }
                            else
                            {
                                testString += c;
                            }
                        }
                        break;
                    case '\n':
                        {
                            if (testString != "")
                            {
                                tokenList.Add(testString);
                                testString = "";
                                testString += c;
                            }
                            else
                            {
                                testString += c;
                            }
                        }
                        break;
                    default:
                        {
                            testString += c;
                        }
                        break;
                }
            }

            // Text after the last "<" or "\n" that has no closing ">" is kept as the final token.
            if (testString != "")
            {
                tokenList.Add(testString);
            }

            return tokenList;
        }

        /// <summary>
        /// Joins the tokens in order with no separator, the inverse of TokenizeHTML.
        /// </summary>
        public static string DetokenizeHTML(List<string> tokens)
        {
            StringBuilder sb = new StringBuilder();

            foreach (string token in tokens)
            {
                sb.Append(token);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Each token is matched on its leading text in the order of the else-if chain, so the
        /// first matching branch wins; plain text tokens reach only the last two branches. Tables,
        /// rows and cells get numbered ids and a width of tableWidth pixels. Bullet lists are
        /// written as marked "&lt;ol&gt;" tags that RestoreHTML reads back. All linefeeds are
        /// removed at the end.
        /// </summary>
        public static string PrepareHTML(string html, string tableWidth = "600")
        {
            string backslash = "\\";
            // The two-character escapes, a backslash then n or r, are treated like real linefeeds
            // below.
            string n = backslash + "n";
            string r = backslash + "r";
            string workingHTML = "";
            // table counts every "<table" token and is never reset, so ids stay distinct across
            // tables; tableRow resets at each "</table" and tableCell at each "</tr".
            int table = 0;
            int tableRow = 0;
            int tableCell = 0;
            string row = "";
            string cell = "";
            string listExtraAttributes = "";
            // containsCell marks that a cell-line paragraph was opened in the current cell, so the
            // next "</td" closes it.
            bool containsCell = false;
            bool inTable = false;
            List<HTMLListType> currentLists = new List<HTMLListType>();

            List<string> htmlTokens = TokenizeHTML(html);

            for (int i = 0; i < htmlTokens.Count; i++)
            {
                string token = htmlTokens[i];
                if (token.StartsWith("<table"))
                {
                    table++;
                    inTable = true;
                    if (!token.Contains("class=\"quill-better-table\""))
                    {
                        // An unmarked table tag is replaced whole, so any of its other attributes
                        // are dropped.
                        htmlTokens[i] = "<table class=\"quill-better-table\" style=\"width: " + tableWidth + "px;\">";
                    }
                }
                else if (token.StartsWith("<tr"))
                {
                    tableRow++;
                    if (!token.Contains("data-row"))
                    {
                        // The ids join the numbers with dashes, so table 1 row 12 ("row-1-12")
                        // and table 11 row 2 ("row-11-2") differ.
                        row = $"row-{table}-{tableRow}";
                        listExtraAttributes = " data-row=\"" + row + "\">";
                        // Every ">" in the tag is replaced, so for the first row of the first
                        // table "<tr>" becomes "<tr data-row="row-1-1">".
                        htmlTokens[i] = token.Replace(">", listExtraAttributes);
                    }
                }
                else if (token.StartsWith("<td"))
                {
                    tableCell++;
                    if (token.Contains("data-row"))
                    {
                        containsCell = false;
                    }
                    else
                    {
                        containsCell = true;
                        // row is the id last set by a "<tr" without data-row. For the second cell
                        // of row 2 in table 1, "<td>" becomes "<td data-row="row-1-2">" followed
                        // by an opening cell-line paragraph with data-cell "cell-1-2-2".
                        cell = $"cell-{table}-{tableRow}-{tableCell}";
                        listExtraAttributes = " data-row=\"" + row + "\">";
                        token = token.Replace(">", listExtraAttributes);
                        listExtraAttributes = $"<p class=\"qlbt-cell-line\" data-row=\"{row}\" data-cell=\"{cell}\">";
                        token += listExtraAttributes;
                        htmlTokens[i] = token;
                    }
                }
                else if (token.StartsWith("</td"))
                {
                    if (containsCell)
                    {
                        // Closes the paragraph opened in the matching "<td".
                        htmlTokens[i] = "</p>" + token;
                        containsCell = false;
                    }
                }
                else if (token.StartsWith("</tr"))
                {
                    tableCell = 0;
                }
                else if (token.StartsWith("</table"))
                {
                    // The row counter is reset here, and headings after the table stay headings.
                    tableRow = 0;
                    inTable = false;
                }
                else if (token.StartsWith("<h"))
                {
                    // Inside a table, any token starting with "<h" becomes "<b>", and the closing
                    // one in the next branch becomes "</b>".
                    if (inTable)
                    {
                        htmlTokens[i] = "<b>";
                    }
                }
                else if (token.StartsWith("</h"))
                {
                    if (inTable)
                    {
                        htmlTokens[i] = "</b>";
                    }
                }
                else if (token.StartsWith("<div"))
                {
                    // Div wrappers are dropped, opening and closing, while their content stays.
                    htmlTokens[i] = "";
                }
                else if (token.StartsWith("</div"))
                {
                    htmlTokens[i] = "";
                }
                else if (token.StartsWith("<ol"))
                {
                    // currentLists is a stack with the innermost open list at index 0.
                    currentLists.Insert(0, HTMLListType.Ordered);
                }
                else if (token.StartsWith("<ul"))
                {
                    currentLists.Insert(0, HTMLListType.Unordered);
                    // Bullet lists are written as "<ol>" marked with data-list, and their closing
                    // tag gets the same mark, which lets RestoreHTML find them.
                    htmlTokens[i] = "<ol data-list=\"unordered\">";
                }
                else if (token.StartsWith("<li"))
                {
                    // Items take their data-list value from the innermost open list. Each item
                    // must sit inside an open list, because with the stack empty currentLists[0]
                    // throws ArgumentOutOfRangeException.
                    if (!token.Contains("data-list"))
                    {
                        switch (currentLists[0])
                        {
                            case HTMLListType.Ordered:
                                listExtraAttributes = " data-list=\"ordered\">";
                                break;
                            case HTMLListType.Unordered:
                                listExtraAttributes = " data-list=\"bullet\">";
                                break;
                        }
                        htmlTokens[i] = token.Replace(">", listExtraAttributes);
                    }
                }
                else if (token.StartsWith("</ol"))
                {
                    // The pop is guarded, so a stray closing tag leaves the stack as it is.
                    if (currentLists.Count > 0)
                        currentLists.RemoveAt(0);
                }
                else if (token.StartsWith("</ul"))
                {
                    if (currentLists.Count > 0)
                        currentLists.RemoveAt(0);
                    htmlTokens[i] = "</ol data-list=\"unordered\">";
                }
                else if ((token.Contains("\r") || token.Contains(r)) && !(token.Contains("\n") || token.Contains(n)))
                {
                    token = token.Replace("\r", "");
                    token = token.Replace(r, "");
                    htmlTokens[i] = token;                
                }
                else if (token.Contains("\n") || token.Contains(n))
                {
                    token = token.Replace("\r", "").Replace(r, "");
                    token = token.Replace("\n", "");
                    token = token.Replace(n, "");

                    // A token holding a linefeed is a line that began with a newline, so its text
                    // is wrapped in its own paragraph: "\nthere" becomes "<p>there</p>". A token
                    // that held only linefeeds becomes empty.
                    if (token != "")
                    {
                        token = "<p>" + token + "</p>";
                    }

                    htmlTokens[i] = token;
                }
            }

            workingHTML = DetokenizeHTML(htmlTokens);
            // Linefeeds left elsewhere, such as inside tags, are removed after joining.
            workingHTML = StripLinefeeds(workingHTML);
            
            return workingHTML;
        }

        /// <summary>
        /// Reverses the list encoding from PrepareHTML. An "&lt;ol&gt;" becomes "&lt;ul&gt;" if it
        /// carries data-list or if its first item is a bullet.
        /// </summary>
        public static string RestoreHTML(string html)
        {
            string backslash = "\\";
            string n = backslash + "n";
            string workingHTML = "";


            List<string> htmlTokens = TokenizeHTML(html);
            // restoredLists records, innermost first, whether each open "<ol>" was turned into
            // "<ul>", so a plain "</ol>" can be given the matching closing tag.
            List<bool> restoredLists = new List<bool>();

            // Read through the tokens and look for <ol>s that actually encode <ul>s.
            for (int i = 0; i < htmlTokens.Count; i++)
            {
                string token = htmlTokens[i];
                if (token.StartsWith("<ol"))
                {
                    // Only the token right after the "<ol>" is checked, so the bullet item must
                    // follow it directly to mark the list.
                    string nextToken = i < htmlTokens.Count - 1 ? htmlTokens[i + 1] : "";
                    if (token.Contains("data-list"))
                    {
                        htmlTokens[i] = "<ul>";
                    }
                    else if (nextToken.Contains("data-list=\"bullet\""))
                    {
                        htmlTokens[i] = "<ul>";
                    }
                    restoredLists.Insert(0, htmlTokens[i] == "<ul>");
                }
                else if (token.StartsWith("</ol"))
                {
                    string previousToken = i > 0 ? htmlTokens[i - 1] : "";
                    if (token.Contains("data-list"))
                    {                       
                        htmlTokens[i] = "</ul>";
                    }
                    else if (previousToken.Contains("data-list=\"bullet\"") || (restoredLists.Count > 0 && restoredLists[0]))
                    {                    
                        htmlTokens[i] = "</ul>";
                    }
                    if (restoredLists.Count > 0)
                        restoredLists.RemoveAt(0);
                }
            }

            workingHTML = DetokenizeHTML(htmlTokens);
            return workingHTML;
        }

        /// <summary>
        /// Escapes line breaks and quotes with backslashes. Backticks are turned into single quotes
        /// before quotes are escaped, so "it`s" becomes "it\'s".
        /// </summary>
        public static string JavascriptStringEncode(string text)
        {
            string backslash = "\\";
            string workingHTML = "";

            workingHTML = text.Replace("\r", backslash + 'r');
            workingHTML = workingHTML.Replace("\n", backslash + 'n');
            workingHTML = workingHTML.Replace(backslash, backslash + backslash);
            workingHTML = workingHTML.Replace("`", "'");
            workingHTML = workingHTML.Replace("'", backslash + "'");
            workingHTML = workingHTML.Replace("\"", backslash + "\"");

            return workingHTML;
        }

        public static string JavascriptStringDecode(string text)
        {
            string backslash = "\\";
            string workingHTML = "";

            workingHTML = text.Replace("\\u003C", "<");
            workingHTML = workingHTML.Replace("\\u003c", "<");
            workingHTML = workingHTML.Replace("\\u003E", ">");
            workingHTML = workingHTML.Replace("\\u003e", ">");
            workingHTML = workingHTML.Replace(backslash + "'", "'");
            workingHTML = workingHTML.Replace(backslash + "\"", "\"");
            workingHTML = workingHTML.Replace(backslash + 'r', "\r");
            workingHTML = workingHTML.Replace(backslash + 'n', "\n");

            return workingHTML;
        }
    }
}
