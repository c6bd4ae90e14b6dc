/*
 * Transcribes the audio file named by each record of a transcription container, with the shared
 * base task reading the input XML, calling ProcessRecord per record and writing the container back
 * out. Model, prompt, temperature and language are each taken from the record's options, else the
 * container's options, else this task's settings. Unlike the chat completion task, the chosen
 * values are not written back into any options object. The file path is resolved and checked, then
 * streamed to the client, and the segment texts and full text are stored on the record.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using Quaberia.AI.ChatGpt.Model;
using Quaberia.AI.ChatGpt.Objects;
using Quaberia.AI.ChatGpt.OptionProviders;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;

namespace Quaberia.AI.ChatGpt.Tasks
{
    [Serializable]
    [Task("Speech To Text", "Workflow")]
    [HelpLink("chat-gpt/speech-to-text.html")]
    public class SpeechToText : BaseChatGptTask<Transcriptions, Transcription>
    {
        [Category("ChatGPT Settings")]
        [DisplayName("Language")]
        [Description("The language of the input audio. Supplying the input language in ISO-639-1 format will improve accuracy and latency.")]
        [Editor(typeof(DynamicOptionTypeEditor<LanguageOptionProvider, ChatGptConnection>), typeof(UITypeEditor))]
        public QuaberiaObject Language { get; set; }

        [Category("ChatGPT Settings")]
        [DisplayName("Model")]
        [Description("The ID of the model to use.")]
        [Editor(typeof(DynamicOptionTypeEditor<ModelOptionProvider, ChatGptConnection>), typeof(UITypeEditor))]
        public QuaberiaObject Model { get; set; }

        [Category("ChatGPT Settings")]
        [DisplayName("Prompt")]
        [Description("An optional text to guide the model's style.")]
        public QuaberiaObject Prompt { get; set; }

        [Category("ChatGPT Settings")]
        [DisplayName("Temperature")]
        [Description("The sampling temperature, between 0 and 1. Higher values like 0.8 will make the output more random, while lower values like 0.2 will make it more focused and deterministic. If set to 0, the model will use log probability to automatically increase the temperature until certain thresholds are hit.")]
        public float? Temperature { get; set; }

        /// <summary>
        /// The base constructor turns "speech_to_text" into the default file names
        /// chat_gpt_speech_to_text_input.xml and chat_gpt_speech_to_text_output.xml.
        /// </summary>
        public SpeechToText()
            : base("speech_to_text")
        {
            Name = "Speech To Text";
            Language = new QuaberiaObject(QuaberiaObjectType.StaticValue, "en");
            Model = new QuaberiaObject(QuaberiaObjectType.StaticValue, "whisper-1");
            Prompt = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Temperature = 0;
        }

        /// <summary>
        /// The null-conditional checks on record.Options and container.Options let a missing
        /// options object fall through to the next level instead of throwing. For example, with no
        /// record model and a container model of "m", model becomes "m".
        /// </summary>
        protected override void ProcessRecord(Transcriptions container, Transcription record)
        {
            //
            // Handle the shared options
            //
            string model = record.Options?.HasModel == true ? record.Options.Model :
                           container?.Options?.HasModel == true ? container.Options.Model : (string)Model;
            string prompt = record.Options?.HasPrompt == true ? record.Options.Prompt :
                            container?.Options?.HasPrompt == true ? container.Options.Prompt : (string)Prompt;
            float? temperature = record.Options?.HasTemperature == true ? record.Options.GetTemperature :
                                 container?.Options?.HasTemperature == true ? container.Options.GetTemperature : Temperature;

            //
            // Handle the transcription specific options
            //
            string language = record.Options?.HasLanguage == true ? record.Options.Language :
                              container?.Options?.HasLanguage == true ? container.Options.Language : (string)Language;

            // The file path is resolved through the object helper before the existence check, so
            // the check uses the resolved path. The resolved path also replaces record.File in the
            // output.
            record.File = QuaberiaObjectHelper.GetObjectValue(
                    new QuaberiaObject(QuaberiaObjectType.FileValue, record.File), false, true, false);

            string fileName;

            // An empty path and a missing file both throw a plain Exception. The base loop catches
            // it, replaces the record's Errors with that message and counts the record as an
            // error, so the run goes on with the next record.
            if (!string.IsNullOrEmpty(record.File))
            {
                if (File.Exists(record.File))
                {
                    fileName = Path.GetFileName(record.File);
                }
                else
                {
                    // record.File already holds the resolved path at this point, so the message
                    // and the output file show the resolved path, not the one in the input.
                    throw new Exception($"The File '{record.File}' is invalid, the file does not exist");
                }
            }
            else
            {
                throw new Exception("A File must be specified for the Transcription");
            }

            // The stream stays open for the whole client call and is closed once the response has
            // been read.
            using (Stream stream = File.OpenRead(record.File))
            {
                // verbose_json is requested because that response format carries the per-segment
                // results that are read below, as well as the full text.
                var transcriptionRequest = new AudioTranscriptionRequest
                {
                    FileStream = stream,
                    Filename = fileName,
                    Model = model,
                    Prompt = prompt,
                    ResponseFormat = "verbose_json",
                    Temperature = temperature,
                    Language = language
                };

                var response = Client.Audio.CreateTranscription(transcriptionRequest);

                // A null response or null segment list leaves Segments null rather than empty.
                record.Segments = response?.Segments?.Select(x => x.Text).ToList();
                // Unlike Segments, this line dereferences response directly and throws if response
                // is null.
                record.Text = response.Text;
            }
        }
    }
}
