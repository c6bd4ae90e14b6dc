/*
 * Sends each chat record to the chat completion API and stores the returned choice texts as its
 * responses. Each setting is resolved in the same order: a value on the record, then one on the
 * container, then the task property. The chosen value is written back into the record's options,
 * and it is copied to the container when neither had one, so the output file shows what was used.
 * The first record without its own values therefore fixes the container's values, and later
 * records take them from the container rather than from the task properties. Records with missing
 * or empty messages get a validation error and are not sent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Quaberia.AI.ChatGpt.Model;
using Quaberia.AI.ChatGpt.Objects;
using Quaberia.AI.ChatGpt.OptionProviders;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Objects;

namespace Quaberia.AI.ChatGpt.Tasks
{
    [Serializable]
    [Task("Chat Completion", "Workflow")]
    [HelpLink("chat-gpt/chat-completion.html")]
    public class ChatCompletion : BaseChatGptTask<ChatCompletions, Objects.ChatCompletion>
    {
        [Category("ChatGPT Settings")]
        [DisplayName("Max Tokens")]
        [Description("The maximum number of tokens to generate in the chat completion. The total length of input tokens and generated tokens is limited by the model's context length.")]
        public int? MaxTokens { get; set; }

        [Category("ChatGPT Settings")]
        [DisplayName("Model")]
        [Description("The ID of the model to use.")]
        [Editor(typeof(DynamicOptionTypeEditor<ModelOptionProvider, ChatGptConnection>), typeof(UITypeEditor))]
        public QuaberiaObject Model { get; set; }

        [Category("ChatGPT Settings")]
        [DisplayName("Number Of Results")]
        [Description("How many chat completion choices to generate for each input message.")]
        public int? NumberOfResults { get; set; }

        [Category("ChatGPT Settings")]
        [DisplayName("Prompt")]
        [Description("An optional text to guide the model's style.")]
        public QuaberiaObject Prompt { get; set; }

        [Category("ChatGPT Settings")]
        [DisplayName("Temperature")]
        [Description("The sampling temperature to use, between 0 and 2. Higher values like 0.8 will make the output more random, while lower values like 0.2 will make it more focused and deterministic.")]
        public float? Temperature { get; set; }

        [Category("ChatGPT Settings")]
        [DisplayName("Top Percent")]
        [Description("An alternative to sampling with temperature, called nucleus sampling, where the model considers the results of the tokens with top_p probability mass. So 0.1 means only the tokens comprising the top 10% probability mass are considered.")]
        public float? TopPercent { get; set; }

        [Category("ChatGPT Settings")]
        [DisplayName("User")]
        [Description("An optional unique identifier representing your end-user, which can help OpenAI to monitor and detect abuse.")]
        public QuaberiaObject User { get; set; }

        /// <summary>
        /// TopPercent starts null, so unless a record or container sets it, the request's TopP is
        /// null.
        /// </summary>
        public ChatCompletion()
            : base("chat_completion")
        {
            Name = "Chat Completion";
            MaxTokens = 50;
            Model = new QuaberiaObject(QuaberiaObjectType.StaticValue, "gpt-3.5-turbo");
            NumberOfResults = 1;
            Prompt = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Temperature = 1;
            TopPercent = null;
            User = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        /// <summary>
        /// Changes the record and container options in place; those changes are what the base task
        /// serializes to the output file.
        /// </summary>
        protected override void ProcessRecord(ChatCompletions container, Objects.ChatCompletion record)
        {
            //
            // Handle the model option
            //
            bool shouldUpdateModelAtContainerLevel = !record.Options.HasModel && !container.Options.HasModel;
            // For example, if the record has no model and the container has model M, M is used and
            // the container is left as it is. If neither has one, the task's Model value is used
            // and copied to the container.
            string model = record.Options.HasModel ? record.Options.Model :
                           container?.Options?.HasModel == true ? container.Options.Model : (string)Model;
            record.Options.Model = model;
            if (shouldUpdateModelAtContainerLevel)
                container.Options.Model = record.Options.Model;

            //
            // Handle the temperature option
            //
            bool shouldUpdateTemperatureAtContainerLevel = !record.Options.HasTemperature && !container.Options.HasTemperature;
            float? temperature = record.Options.HasTemperature ? record.Options.GetTemperature :
                                 container?.Options?.HasTemperature == true ? container.Options.GetTemperature : Temperature;
            // Stored as text in the current culture's number format, and a null value becomes an
            // empty string; the same holds for the top percent, result count and max tokens below.
            record.Options.Temperature = $"{temperature}";
            if (shouldUpdateTemperatureAtContainerLevel)
                container.Options.Temperature = record.Options.Temperature;

            //
            // Handle the top percentage option
            //
            bool shouldUpdateTopPercentAtContainerLevel = !record.Options.HasTopPercent && !container.Options.HasTopPercent;
            float? topPercent = record.Options.HasTopPercent ? record.Options.GetTopPercent :
                               container?.Options?.HasTopPercent == true ? container.Options.GetTopPercent : TopPercent;
            record.Options.TopPercent = $"{topPercent}";
            if (shouldUpdateTopPercentAtContainerLevel)
                container.Options.TopPercent = record.Options.TopPercent;

            //
            // Handle the number of results option
            //
            bool shouldUpdateNumberOfCompletionsAtContainerLevel = !record.Options.HasNumberOfResults && !container.Options.HasNumberOfResults;
            int? numberOfCompletionResponses = record.Options.HasNumberOfResults ? record.Options.GetNumberOfResults :
                                                        container?.Options?.HasNumberOfResults == true ? container.Options.GetNumberOfResults :
                                                        NumberOfResults;
            record.Options.NumberOfResults = $"{numberOfCompletionResponses}";
            if (shouldUpdateNumberOfCompletionsAtContainerLevel)
                container.Options.NumberOfResults = record.Options.NumberOfResults;

            //
            // Handle the max tokens option
            //
            bool shouldUpdateMaxTokensAtContainerLevel = !record.Options.HasMaxTokens && !container.Options.HasMaxTokens;
            int? maxTokens = record.Options.HasMaxTokens ? record.Options.GetMaxTokens :
                             container?.Options?.HasMaxTokens == true ? container.Options.GetMaxTokens : MaxTokens;
            record.Options.MaxTokens = $"{maxTokens}";
            if (shouldUpdateMaxTokensAtContainerLevel)
                container.Options.MaxTokens = record.Options.MaxTokens;

            //
            // Handle the prompt option
            //
            bool shouldUpdatePromptAtContainerLevel = !record.HasPrompt && !record.Options.HasPrompt && !container.Options.HasPrompt;
            // A System message in the record takes priority over the Prompt option.
            string prompt = record.HasPrompt ? record.GetPrompt :
                            record.Options?.HasPrompt == true ? record.Options.Prompt :
                            container?.Options?.HasPrompt == true ? container.Options.Prompt : (string)Prompt;
            // The System message's text goes into the options. The request below sends it from
            // there, because System messages themselves are skipped when the message list is
            // built.
            record.Options.Prompt = prompt;
            if (shouldUpdatePromptAtContainerLevel)
                container.Options.Prompt = record.Options.Prompt;

            //
            // Handle the user option
            //
            bool shouldUpdateUserAtContainerLevel = !record.Options.HasUser && !container.Options.HasUser;
            // As a last step, the user falls back to the connection's user when the task's User
            // has no value.
            string user = record.Options.HasUser ? record.Options.User :
                          container?.Options?.HasUser == true ? container.Options.User : User.HasValue ? (string)User : Connection.User;
            record.Options.User = user;
            if (shouldUpdateUserAtContainerLevel)
                container.Options.User = record.Options.User;

            //
            // Validate request
            //
            string validationError = "";

            // The first error covers no messages at all, or every message empty. For example, two
            // messages with empty content give the first error, while one empty message out of two
            // gives the second.
            if (record.Messages.Count == 0 || !record.Messages.Any(m => !string.IsNullOrEmpty(m.Content)))
            {
                validationError = "You must provide at least one message in your chat completion request.";
            }
            else if (record.Messages.Any(m => string.IsNullOrEmpty(m.Content)))
            {
                validationError = "One or more messages does not have content.";
            }

            if (!string.IsNullOrEmpty(validationError))
            {
                record.Errors.Add(new Error() { Name = "Pre-Validation", Description = validationError });

                string idMessage = !string.IsNullOrEmpty(record.Id) ? $" with id '{record.Id}'" : "";
                _log.Error($"An error occurred whilst pre-validating the chat completion{idMessage}: {validationError}");
                // ErrorCount is increased here, and the method returns normally, so the base loop
                // increments OutCount as well; that is taken back here, so a record that fails
                // validation counts as an error only.
                ErrorCount++;
                OutCount--;
                return;
            }

            //
            // Create the request
            //
            ChatCompletionRequest completionRequest = new ChatCompletionRequest()
            {
                Model = model,
                Temperature = temperature,
                TopP = topPercent,
                CompletionResponses = numberOfCompletionResponses,
                MaxTokens = maxTokens,
                Messages = new List<Model.ChatCompletionMessage>(),
                User = user,
            };

            // The prompt goes first in the message list as a system message; an empty prompt sends
            // no system message.
            if (!string.IsNullOrEmpty(record.Options.Prompt))
            {
                completionRequest.Messages.Add(new Model.ChatCompletionMessage()
                {
                    Role = MessageRole.system,
                    Content = record.Options.Prompt
                });
            }

            // add the messages that were provided
            foreach (var chatMessage in record.Messages.Where(x => x.Role != ChatCompletionMessageRoleType.System))
            {
                // Any role that is not User is sent as assistant.
                MessageRole role = chatMessage.Role == ChatCompletionMessageRoleType.User ? MessageRole.user : MessageRole.assistant;

                completionRequest.Messages.Add(new Model.ChatCompletionMessage()
                {
                    Role = role,
                    Content = chatMessage.Content
                });
            }

            //
            // Get the reply
            //
            var response = Client.Chat.CreateChatCompletion(completionRequest);

            // One response per returned choice, in the order the API returns them; a null response
            // or choice list leaves Responses null.
            record.Responses = response?.Choices?.Select(x => x.Message.Content).ToList();
        }
    }
}
