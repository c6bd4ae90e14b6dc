using System.IO;
using System.Linq;
using System.Xml.Linq;
using ChatGptApi;
using ChatGptConnection = Quaberia.AI.ChatGpt.Objects.ChatGptConnection;
using Quaberia.AI.ChatGpt.Tasks;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using static Quaberia.Tests.Shared.TestFiles;
using Xunit;

namespace Quaberia.AI.ChatGpt.Tests
{
    public class ChatGptTaskTests
    {
        /// <summary>Saves a ChatGPT connection to the stand-in, as the connection manager does.</summary>
        private static ConnectionPointer<ChatGptConnection> SaveConnection(ChatGptApiServer server, string apiKey)
        {
            WorkflowHost.InitDatabases();
            var connection = new ChatGptConnection { Title = "ChatGPT " + apiKey + server.Url, ApiKey = apiKey, User = "quaberia-user", BaseUrl = server.Url };
            using (var service = new ConnectionService()) service.SaveConnection(connection);
            return new ConnectionPointer<ChatGptConnection>(connection);
        }

        private static XElement[] Records(string file) => XDocument.Load(file).Root.Elements().Where(e => e.Name != "Options").ToArray();

        [Fact]
        public void ChatRepliesAndTranscriptsAreReceivedForEachRecord()
        {
            var folder = WorkflowHost.NewFolder("chatgpt");
            File.WriteAllText(Path.Combine(folder, "chat.xml"),
                "<ChatCompletions><Options><Model>gpt-4</Model></Options>" +
                "<ChatCompletion Id='0'><Messages><Message Role='System'>Reply in Latin</Message><Message>Salve</Message></Messages></ChatCompletion>" +
                "<ChatCompletion Id='1'><Messages><Message>What is EDIFACT?</Message></Messages></ChatCompletion>" +
                "<ChatCompletion Id='2'><Options><NumberOfResults>2</NumberOfResults></Options><Messages><Message Role='System'>Be brief</Message><Message>Hi</Message><Message Role='Assistant'>Hello</Message><Message>Name a colour</Message></Messages></ChatCompletion></ChatCompletions>");
            File.WriteAllText(Path.Combine(folder, "one.wav"), "Good morning. The order is ready.");
            File.WriteAllText(Path.Combine(folder, "two.wav"), "Please call back.");
            File.WriteAllText(Path.Combine(folder, "speech.xml"), $"<Transcriptions><Transcription Id='a'><File>{folder}/one.wav</File></Transcription><Transcription Id='b'><File>{folder}/two.wav</File></Transcription></Transcriptions>");

            using (var server = new ChatGptApiServer("sk-test"))
            {
                var connection = SaveConnection(server, "sk-test");
                var run = WorkflowHost.SaveAndRun("chatgpt", null,
                    new ChatCompletion { ConnectionPointer = connection, InputFile = FileValue(Path.Combine(folder, "chat.xml")), OutputFile = FileValue(Path.Combine(folder, "chat-out.xml")), Prompt = "Be polite" },
                    new SpeechToText { ConnectionPointer = connection, InputFile = FileValue(Path.Combine(folder, "speech.xml")), OutputFile = FileValue(Path.Combine(folder, "speech-out.xml")), Language = "en" });

                Assert.True(run.Log.Errors.Count == 0, run.Log.All);
                Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
                var chats = Records(Path.Combine(folder, "chat-out.xml"));
                Assert.Equal(new[] { "(Be polite) Reply 1 to: What is EDIFACT?" }, chats[1].Element("Responses").Elements().Select(r => r.Value));
                Assert.Equal(new[] { "(Be brief) Reply 1 to: Name a colour", "(Be brief) Reply 2 to: Name a colour" }, chats[2].Element("Responses").Elements().Select(r => r.Value));
                var second = server.ChatRequests[2];
                Assert.Equal(new[] { "system", "user", "assistant", "user" }, second["messages"].Select(m => (string)m["role"]));
                Assert.Equal(new[] { "gpt-4", "quaberia-user", "50" }, new[] { (string)second["model"], (string)second["user"], (string)second["max_tokens"] });

                var transcripts = Records(Path.Combine(folder, "speech-out.xml"));
                Assert.Equal(new[] { "Good morning.", "The order is ready." }, transcripts[0].Element("Segments").Elements().Select(s => s.Value));
                Assert.Equal("Please call back.", transcripts[1].Element("Text").Value);
                Assert.Equal(new[] { "whisper-1", "en", "verbose_json", "Please call back." }, new[] { "model", "language", "response_format", "file" }.Select(f => server.TranscriptionRequests[1][f]));
            }
        }

        [Fact]
        public void ARecordWithAnEmptyMessageCountsAsAnErrorOnly()
        {
            var folder = WorkflowHost.NewFolder("chatgpt-empty");
            File.WriteAllText(Path.Combine(folder, "chat.xml"), "<ChatCompletions><ChatCompletion Id='1'><Messages><Message /></Messages></ChatCompletion>" +
                "<ChatCompletion Id='2'><Messages><Message>Hi</Message></Messages></ChatCompletion></ChatCompletions>");

            using (var server = new ChatGptApiServer("sk-test"))
            {
                var run = WorkflowHost.SaveAndRun("chatgpt-empty", null, new ChatCompletion { ConnectionPointer = SaveConnection(server, "sk-test"), InputFile = FileValue(Path.Combine(folder, "chat.xml")), OutputFile = FileValue(Path.Combine(folder, "out.xml")) });

                Assert.Equal(new[] { 1, 1 }, new[] { run.Workflow.Tasks[0].OutCount, run.Workflow.Tasks[0].ErrorCount });
                Assert.Equal("You must provide at least one message in your chat completion request.", (string)Records(Path.Combine(folder, "out.xml"))[0].Element("Errors").Descendants("Description").Single());
            }
        }

        [Fact]
        public void RejectedRecordsKeepTheirErrorsAndAWrongKeyFailsTheTask()
        {
            var folder = WorkflowHost.NewFolder("chatgpt-bad");
            File.WriteAllText(Path.Combine(folder, "chat.xml"),
                "<ChatCompletions><ChatCompletion Id='1'><Messages><Message>Hi</Message><Message /></Messages><Errors /></ChatCompletion>" +
                "<ChatCompletion Id='2'><Options><Model>gpt-0</Model></Options><Messages><Message>Hi</Message></Messages></ChatCompletion>" +
                "<ChatCompletion Id='3'><Messages><Message>Hi</Message></Messages></ChatCompletion></ChatCompletions>");

            using (var server = new ChatGptApiServer("sk-test"))
            {
                var run = WorkflowHost.SaveAndRun("chatgpt-bad", null,
                    new ChatCompletion { ConnectionPointer = SaveConnection(server, "sk-test"), InputFile = FileValue(Path.Combine(folder, "chat.xml")), OutputFile = FileValue(Path.Combine(folder, "out.xml")) },
                    new ChatCompletion { ConnectionPointer = SaveConnection(server, "sk-wrong"), InputFile = FileValue(Path.Combine(folder, "chat.xml")), OutputFile = FileValue(Path.Combine(folder, "wrong.xml")) });

                Assert.Equal(new[] { ResultCode.Success, ResultCode.Fail }, run.Workflow.Tasks.Select(t => t.LastResult).ToArray());
                var records = Records(Path.Combine(folder, "out.xml"));
                Assert.Equal(new[] { "One or more messages does not have content.", "ChatGPT returned an error: The model 'gpt-0' does not exist", "" }, records.Select(r => (string)r.Element("Errors").Descendants("Description").SingleOrDefault() ?? ""));
                Assert.Equal("Reply 1 to: Hi", records[2].Element("Responses").Value);
                Assert.Single(server.ChatRequests.Where(r => (string)r["model"] == "gpt-3.5-turbo"));
                Assert.Contains(run.Log.Errors, e => e.Contains("Could not connect to ChatGPT: Incorrect API key provided."));
            }
        }
    }
}
