// Stand-in for System.Speech.Synthesis (the .NET Framework speech assembly, which Mono does not
// ship). SpeechSynthesizer speaks through Debian's espeak-ng: to its default audio output, or,
// where the environment variable SPEECH_DEFAULT_DEVICE names a file, into that file as WAV.
using System.Diagnostics;
using System.Globalization;

namespace System.Speech.Synthesis
{
    public sealed class SpeechSynthesizer : IDisposable
    {
        private bool _defaultDevice;

        /// <summary>
        /// -10 (slowest) to 10 (fastest); 0 is the normal rate. Each 10 steps triple or third the
        /// speed.
        /// </summary>
        public int Rate { get; set; }

        /// <summary>
        /// 0 to 100.
        /// </summary>
        public int Volume { get; set; } = 100;

        public void SetOutputToDefaultAudioDevice()
        {
            _defaultDevice = true;
        }

        /// <summary>
        /// Speaks the text and returns when it has been spoken.
        /// </summary>
        public void Speak(string textToSpeak)
        {
            if (!_defaultDevice)
            {
                throw new InvalidOperationException("No output has been set for the speech.");
            }
            int wordsPerMinute = (int)Math.Round(175 * Math.Pow(3, Rate / 10.0));
            string arguments = string.Format(CultureInfo.InvariantCulture, "-s {0} -a {1} --stdin", Math.Max(80, wordsPerMinute), Volume);
            string device = Environment.GetEnvironmentVariable("SPEECH_DEFAULT_DEVICE");
            if (!string.IsNullOrEmpty(device))
            {
                arguments += " -w \"" + device + "\"";
            }
            var startInfo = new ProcessStartInfo("espeak-ng", arguments) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardError = true };
            using (Process process = Process.Start(startInfo))
            {
                process.StandardInput.Write(textToSpeak);
                process.StandardInput.Close();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException("The speech could not be spoken: " + error.Trim());
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
