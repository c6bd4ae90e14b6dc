/*
 * Listens once on the default audio device with free dictation and hands back the recognised text,
 * either written to a file or placed in the result. Timeout sets how long recognition waits, and
 * its setter keeps it from going negative. The recognition engine is created, used and disposed
 * within a single run, and the output step runs whether or not anything was recognised.
 */
#region Imports

using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System.Speech.Recognition;

#endregion

namespace Quaberia.Tasks
{
    /// <summary>
    /// Recognises speech from the default audio device as text.
    /// </summary>
    [Serializable]
    public class RecogniseTextTask : Quaberia.Core.Task
    {
        #region Properties

        /// <summary>
        /// The output for the recognised text.
        /// </summary>
        [Category("Speech Settings"), DisplayName("Output"), Description("The output for the recognised text.")]
        public QuaberiaObject Output { get; set; }

        #region Speech Recognition Properties

        /// <summary>
        /// Holds seconds and is never negative: the setter turns -3 into 0, and any value of 0 or
        /// above is stored unchanged.
        /// </summary>
        private int _timeout;
        /// <summary>
        /// The timeout in seconds for stopping speech recognition.
        /// </summary>
        [Category("Speech Settings"), DisplayName("Timeout"), Description("The timeout in seconds for stopping speech recognition.")]
        public int Timeout
        {
            get
            {
                return _timeout;
            }
            set
            {
                if (value < 0)
                {
                    _timeout = 0;
                    return;
                }

                _timeout = value;
            }
        }
        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Task Constructor.
        /// </summary>
        public RecogniseTextTask()
            : base()
        {
            Name = "Recognise Text";
            Output = new QuaberiaObject(QuaberiaObjectType.FileValue);
            // Five seconds becomes TimeSpan.FromSeconds(5) when Recognize is called.
            Timeout = 5;
        }

        #endregion

        #region Override

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject result = new QuaberiaObject();
            string outputString = string.Empty;

            try
            {
                using (var recEngine = new SpeechRecognitionEngine())
                {
                    // A DictationGrammar accepts free speech rather than a fixed list of phrases.
                    recEngine.LoadGrammar(new DictationGrammar());
                    recEngine.SetInputToDefaultAudioDevice();
                    // Recognize blocks for one recognition. A null result means nothing was
                    // recognised, which marks Fail but leaves outputString empty and still lets
                    // the output step below run.
                    var speechResult = recEngine.Recognize(TimeSpan.FromSeconds(Timeout));
                    if (speechResult != null)
                    {
                        outputString = speechResult.Text;
                        speechResult = null;
                        LastResult = ResultCode.Success;
                    }
                    else
                    {
                        LastResult = ResultCode.Fail;
                    }

                    // The audio input is released before the using block disposes the engine.
                    recEngine.SetInputToNull();
                }

                // Output starts as a file setting. Any other output type puts the text in
                // result.Value only.
                if (Output.Type == QuaberiaObjectType.FileValue)
                {
                    using (Stream stream = Output.OpenWrite("Output"))
                    {
                        using (StreamWriter sw = new StreamWriter(stream, RunTime.DefaultEncoding))
                        {
                            sw.Write(outputString);
                        }
                    }

                    result = Output.ToTaskReturnFile();
                }
                else
                {
                    result.Value = outputString;
                }

            }
            catch (Exception e)
            {
                // Any exception from the engine or from writing the output ends here with Fail and
                // an empty result.
                log.Error(e);
                LastResult = ResultCode.Fail;
            }

            progress.Complete();
            return result;
        }

        #endregion
    }
}
