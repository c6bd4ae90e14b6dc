// Stand-in for System.Speech.Recognition (the .NET Framework speech assembly, which Mono does not
// ship). This machine has no speech recognizer, so creating an engine fails as System.Speech
// does where none is installed.
namespace System.Speech.Recognition
{
    public abstract class Grammar
    {
    }

    public class DictationGrammar : Grammar
    {
    }

    public class RecognitionResult
    {
        public string Text { get; internal set; }
    }

    public class SpeechRecognitionEngine : IDisposable
    {
        public SpeechRecognitionEngine()
        {
            throw new PlatformNotSupportedException("No recognizer is installed.");
        }

        public void LoadGrammar(Grammar grammar)
        {
        }

        public void SetInputToDefaultAudioDevice()
        {
        }

        public RecognitionResult Recognize(TimeSpan initialSilenceTimeout)
        {
            return null;
        }

        public void SetInputToNull()
        {
        }

        public void Dispose()
        {
        }
    }
}
