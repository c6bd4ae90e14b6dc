/*
 * Speaks the Input text aloud on the default audio device, using Rate and Volume settings whose
 * setters clamp them into the synthesizer's ranges. Each run creates its own SpeechSynthesizer,
 * applies the settings, speaks and then disposes it. The task's output is an empty object.
 */
#region Imports

using System;
using System.ComponentModel;
using System.Speech.Synthesis;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

#endregion

namespace Quaberia.Tasks
{
    /// <summary>
    /// Executes the given speech.
    /// </summary>
    [Serializable]
    [Task("Speak Text", "Workflow")]
    [HelpLink("")]
    public class SpeakTextTask : Quaberia.Core.Task
    {
        #region Properties

        /// <summary>
        /// the text you want the task to speak
        /// </summary>
        [Category("Speech Settings"), DisplayName("Input"), Description("the text you want the task to speak")]
        public QuaberiaObject Input { get; set; }

        /// <summary>
        /// The speaking rate for the text
        /// </summary>
        [Category("Speech Settings"), DisplayName("Rate"), Description("The speaking rate for the text")]
        public int Rate
        {
            get
            {
                return _rate;
            }
            set
            {
                // Out-of-range rates are clamped rather than rejected: 15 is stored as 10 and -12
                // as -10, matching the -10 to 10 range that SpeechSynthesizer.Rate accepts.
                if (value < -10)
                {
                    _rate = -10;
                    return;
                }

                if (value > 10)
                {
                    _rate = 10;
                    return;
                }

                _rate = value;
            }
        }

        /// <summary>
        /// The volume of the speech
        /// </summary>
        [Category("Speech Settings"), DisplayName("Volume"), Description("The volume of the speech")]
        public int Volume
        {
            get
            {
                return _volume;
            }
            set
            {
                // Volume is a percentage: -5 becomes 0 and 150 becomes 100.
                if (value < 0)
                {
                    _volume = 0;
                    return;
                }

                if (value > 100)
                {
                    _volume = 100;
                    return;
                }

                _volume = value;
            }
        }
        #endregion

        /// <summary>
        /// Backing fields for Rate and Volume, written only through the clamping setters, including
        /// from the constructor.
        /// </summary>
        private int _rate;
        private int _volume;

        #region Constructor

        /// <summary>
        /// Task Constructor.
        /// </summary>
        public SpeakTextTask()
            : base()
        {
            Name = "Speak Text";
            Input = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Rate = 0;
            // The defaults are normal speed and full volume.
            Volume = 100;
        }

        #endregion

        #region Override

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject result = new QuaberiaObject();

            // This method has no try/catch, so an exception from the synthesizer passes to the
            // caller.
            using (SpeechSynthesizer synthesizer = new SpeechSynthesizer())
            {
                synthesizer.SetOutputToDefaultAudioDevice();
                synthesizer.Rate = Rate;
                synthesizer.Volume = Volume;
                string text = Input;
                // Speak blocks until the whole text has been spoken, so the task does not complete
                // before the audio ends.
                synthesizer.Speak(text);
                LastResult = ResultCode.Success;
            }

            progress.Complete();
            return result;
        }
        #endregion
    }
}
