using System.Globalization;
using System.Xml.Serialization;

namespace Quaberia.AI.ChatGpt.Objects
{
    /// <summary>
    /// Options a file gives for all its records or for one record; an empty value leaves the
    /// choice to the next level up (record, file, task).
    /// </summary>
    public abstract class ChatGptOptions
    {
        public string Model { get; set; }
        public string Prompt { get; set; }
        public string Temperature { get; set; }

        [XmlIgnore] public bool HasModel => !string.IsNullOrEmpty(Model);
        [XmlIgnore] public bool HasPrompt => !string.IsNullOrEmpty(Prompt);
        [XmlIgnore] public bool HasTemperature => !string.IsNullOrEmpty(Temperature);
        [XmlIgnore] public float? GetTemperature => ToFloat(Temperature);

        protected static float? ToFloat(string value) => string.IsNullOrEmpty(value) ? (float?)null : float.Parse(value, CultureInfo.InvariantCulture);

        protected static int? ToInt(string value) => string.IsNullOrEmpty(value) ? (int?)null : int.Parse(value, CultureInfo.InvariantCulture);
    }

    public class ChatCompletionOptions : ChatGptOptions
    {
        public string TopPercent { get; set; }
        public string NumberOfResults { get; set; }
        public string MaxTokens { get; set; }
        public string User { get; set; }

        [XmlIgnore] public bool HasTopPercent => !string.IsNullOrEmpty(TopPercent);
        [XmlIgnore] public float? GetTopPercent => ToFloat(TopPercent);
        [XmlIgnore] public bool HasNumberOfResults => !string.IsNullOrEmpty(NumberOfResults);
        [XmlIgnore] public int? GetNumberOfResults => ToInt(NumberOfResults);
        [XmlIgnore] public bool HasMaxTokens => !string.IsNullOrEmpty(MaxTokens);
        [XmlIgnore] public int? GetMaxTokens => ToInt(MaxTokens);
        [XmlIgnore] public bool HasUser => !string.IsNullOrEmpty(User);
    }

    public class TranscriptionOptions : ChatGptOptions
    {
        public string Language { get; set; }

        [XmlIgnore] public bool HasLanguage => !string.IsNullOrEmpty(Language);
    }
}
