/*
 * Reshapes plain text line by line, splitting on Environment.NewLine. It can drop comment lines,
 * word-wrap to a width, or indent. FormatAsTextEmailBody wraps to 63 columns and then adds a
 * two-space indent, so lines stay within 65 characters unless a single word is longer.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Lorletor.Extensions;

namespace Lorletor.Util
{
    public static class TextFormatter
    {
        public static string FormatAsTextEmailBody(string content)
        {
            content = SetLineWidth(content, 63);
            content = PrependEachLineWithTwoSpaces(content);
            return content;
        }

        public static string RemoveComments(string content)
        {
            var sb = new StringBuilder();

            // Environment.NewLine is used as a regex pattern, so text with other line endings
            // stays one line. A line is dropped when its trimmed text starts with //, and trailing
            // whitespace of the whole result is trimmed.
            var lines = Regex.Split(content, Environment.NewLine).Select(l => l);
            foreach (var line in lines)
                if (!line.Trim().StartsWith("//"))
                    sb.AppendLine(line);

            var text = sb.ToString().TrimEnd();

            return text;
        }

        public static string SetLineWidth(string content, int width)
        {
            var sb = new StringBuilder();

            var lines = Regex.Split(content, Environment.NewLine).Select(l => l);
            foreach (var line in lines)
            {
                var l = line;
                while (l.Length > width)
                {
                    // Searching width+1 characters lets a space exactly at the boundary count, and
                    // that space is consumed. Example: width 5 and "hello world" give "hello",
                    // then "world".
                    var i = l.Substring(0, width + 1).LastIndexOf(' ');
                    if (i == -1)
                        i = l.IndexOf(' ', width + 1);
                    if (i == -1)
                    {
                        // With no space left at all, the remainder is kept whole as one line.
                        break;
                    }

                    sb.AppendLine(l.Substring(0, i));
                    // ReSharper disable once PossibleNullReferenceException
                    l = l.Substring(i + 1);
                }

                sb.AppendLine(l);
            }

            // TrimEnd removes the newline AppendLine adds after the final line, along with any
            // trailing blanks.
            var text = sb.ToString().TrimEnd();

            return text;
        }

        public static string PrependEachLineWithTwoSpaces(string content)
        {
            // Every line gains the indent, blank lines included.
            return Regex.Split(content, Environment.NewLine).Select(l => "  " + l).Join(Environment.NewLine);
        }
    }
}
