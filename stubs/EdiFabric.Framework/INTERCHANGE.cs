// Stand-in for EdiFabric's EDIFACT interchange (EdiFabric.Framework, which no registry serves). It
// reads an EDIFACT interchange (UNA service string advice, UNB, groups of UNH ... UNT messages with
// or without UNG ... UNE, UNZ) with its separators and release character, writes it back as segment
// lines, serializes it to XML in the namespace www.edifabric.com/edifact (each message an element
// M_<message type> holding its segments) and checks the envelope rules of a D96A interchange.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using EdiFabric.Framework.Entities;

namespace EdiFabric.Framework.InterchangeEnvelopes.Edifact
{
    [XmlRoot(Namespace = Namespace)]
    public class INTERCHANGE
    {
        public const string Namespace = "www.edifabric.com/edifact";

        private const string DefaultAdvice = ":+.? '";

        /// <summary>The six service characters of the UNA segment, when the interchange has one.</summary>
        public string UNA { get; set; }

        public Segment UNB { get; set; }

        public List<GROUP> GROUPS { get; set; } = new List<GROUP>();

        public Segment UNZ { get; set; }

        /// <summary>Reads an EDIFACT interchange.</summary>
        public static INTERCHANGE LoadFrom(Stream stream)
        {
            var text = new StreamReader(stream, Encoding.UTF8).ReadToEnd().TrimStart();
            var interchange = new INTERCHANGE();
            var advice = DefaultAdvice;
            if (text.StartsWith("UNA"))
            {
                interchange.UNA = advice = text.Substring(3, 6);
                text = text.Substring(9);
            }
            GROUP group = null;
            List<Segment> message = null;
            foreach (var segment in Split(text, advice[5], advice[3]).Select(s => s.Trim('\r', '\n', ' ')).Where(s => s.Length > 0).Select(s => Parse(s, advice)))
            {
                switch (segment.Tag)
                {
                    case "UNB": interchange.UNB = segment; break;
                    case "UNZ": interchange.UNZ = segment; break;
                    case "UNG": group = new GROUP { UNG = segment }; interchange.GROUPS.Add(group); break;
                    case "UNE":
                        if (group?.UNG == null) throw new InvalidDataException("UNE segment without a UNG segment.");
                        group.UNE = segment; group = null; break;
                    case "UNH": message = new List<Segment> { segment }; break;
                    case "UNT":
                        if (message == null) throw new InvalidDataException("UNT segment without a UNH segment.");
                        message.Add(segment);
                        if (group == null) { group = new GROUP(); interchange.GROUPS.Add(group); }
                        group.MESSAGES.Add(new MESSAGE(message)); message = null; break;
                    default:
                        if (message == null) throw new InvalidDataException($"Segment '{segment.Tag}' is outside a message.");
                        message.Add(segment); break;
                }
            }
            if (interchange.UNB == null || interchange.UNZ == null || message != null || (group?.UNG != null && group.UNE == null))
            {
                throw new InvalidDataException("The interchange must start with UNB, end with UNZ and close each message with UNT.");
            }
            return interchange;
        }

        /// <summary>The interchange as XML.</summary>
        public XDocument Serialize()
        {
            var document = new XDocument();
            using (var writer = document.CreateWriter())
            {
                new XmlSerializer(typeof(INTERCHANGE)).Serialize(writer, this);
            }
            return document;
        }

        /// <summary>The interchange as EDIFACT text, one segment a line.</summary>
        public List<string> ToEdi()
        {
            var advice = UNA ?? DefaultAdvice;
            var lines = new List<string>();
            if (UNA != null)
            {
                lines.Add("UNA" + UNA);
            }
            var groups = GROUPS.SelectMany(g => new[] { g.UNG }.Concat(g.MESSAGES.SelectMany(m => m.Segments)).Concat(new[] { g.UNE }));
            foreach (var segment in new[] { UNB }.Concat(groups.Where(s => s != null)).Concat(new[] { UNZ }))
            {
                lines.Add(segment.Tag + string.Concat(segment.Elements.Select(e => advice[1] + string.Join(advice[0].ToString(), e.Components.Select(c => Escape(c ?? "", advice))))) + advice[5]);
            }
            return lines;
        }

        /// <summary>Checks the envelope of each message and of the interchange against its counts and references.</summary>
        public IEnumerable<MessageErrorContext> Validate()
        {
            var envelope = new MessageErrorContext { MessagePosition = "" };
            if (UNB.Elements.Count < 5 || UNB.Value(2) == "" || UNB.Value(3) == "" || UNB.Value(5) == "")
                envelope.BrokenRules.Add("UNB must give the sender, the recipient and the control reference.");
            var messages = GROUPS.SelectMany(g => g.MESSAGES).ToList();
            var count = GROUPS.Any(g => g.UNG != null) ? GROUPS.Count : messages.Count;
            if (UNZ.Value(1) != count.ToString())
                envelope.BrokenRules.Add($"UNZ gives {UNZ.Value(1)} messages or groups but the interchange has {count}.");
            if (UNZ.Value(2) != UNB.Value(5))
                envelope.BrokenRules.Add($"UNZ control reference '{UNZ.Value(2)}' differs from UNB's '{UNB.Value(5)}'.");
            yield return envelope;

            for (int i = 0; i < messages.Count; i++)
            {
                var segments = messages[i].Segments;
                var context = new MessageErrorContext { MessagePosition = (i + 1).ToString() };
                var unh = segments.FirstOrDefault();
                var unt = segments.LastOrDefault();
                if (unh?.Tag != "UNH" || unt?.Tag != "UNT" || segments.Count < 2)
                {
                    context.BrokenRules.Add("The message must start with UNH and end with UNT.");
                }
                else
                {
                    if (unh.Value(2, 2) != "D" || unh.Value(2, 3) != "96A")
                        context.BrokenRules.Add($"UNH message version '{unh.Value(2, 2)}:{unh.Value(2, 3)}' is not D:96A.");
                    if (unt.Value(1) != segments.Count.ToString())
                        context.BrokenRules.Add($"UNT gives {unt.Value(1)} segments but the message has {segments.Count}.");
                    if (unt.Value(2) != unh.Value(1))
                        context.BrokenRules.Add($"UNT reference '{unt.Value(2)}' differs from UNH's '{unh.Value(1)}'.");
                }
                yield return context;
            }
        }

        private static Segment Parse(string text, string advice)
        {
            var elements = Split(text, advice[1], advice[3]);
            return new Segment
            {
                Tag = elements[0],
                Elements = elements.Skip(1).Select(e => new DataElement { Components = Split(e, advice[0], advice[3]).Select(c => Unescape(c, advice[3])).ToList() }).ToList()
            };
        }

        /// <summary>Splits at each separator that the release character does not escape, keeping the escapes.</summary>
        private static List<string> Split(string text, char separator, char release)
        {
            var parts = new List<string>();
            var part = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == release && i + 1 < text.Length)
                {
                    part.Append(text[i]).Append(text[++i]);
                }
                else if (text[i] == separator)
                {
                    parts.Add(part.ToString());
                    part.Clear();
                }
                else
                {
                    part.Append(text[i]);
                }
            }
            parts.Add(part.ToString());
            return parts;
        }

        private static string Unescape(string text, char release)
        {
            var value = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                value.Append(text[i] == release && i + 1 < text.Length ? text[++i] : text[i]);
            }
            return value.ToString();
        }

        private static string Escape(string text, string advice)
        {
            var specials = new[] { advice[0], advice[1], advice[3], advice[5] };
            return string.Concat(text.Select(c => specials.Contains(c) ? advice[3] + c.ToString() : c.ToString()));
        }
    }
}
