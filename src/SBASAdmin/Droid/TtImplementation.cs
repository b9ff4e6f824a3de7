/*
 * Speaks text with Android's TextToSpeech engine. The first Speak call only stores the text and
 * creates the engine. OnInit speaks that text once the engine reports Success. Later calls reuse
 * the engine and speak at once, flushing anything still queued.
 */
using Android.Speech.Tts;
using Java.Lang;
using Plugin.TextToSpeech.Abstractions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SBASAdmin.Droid;
using SBASAdmin.Helpers;
using Xamarin.Forms;

[assembly: Dependency(typeof(TtImplementation))]

namespace SBASAdmin.Droid
{
    public class TtImplementation : Java.Lang.Object, ItextToSpeeech,TextToSpeech.IOnInitListener
    {
        TextToSpeech speaker;
        string toSpeak;

        /// <summary>
        /// This member and GetInstalledLanguages throw NotSupportedException when used.
        /// </summary>
        public int MaxSpeechInputLength => throw new NotSupportedException();

        public void OnInit(OperationResult status)
        {
            // If initialisation does not report Success, the stored text is not spoken.
            if (status.Equals(OperationResult.Success))
            {
                speaker.Speak(toSpeak, QueueMode.Flush, null, null);
            }
        }

        public Task<IEnumerable<CrossLocale>> GetInstalledLanguages()
        {
            throw new NotSupportedException();
        }

        public void Speak(string text)
        {
            toSpeak = text;
            if (speaker == null)
            {
                // The engine is created with this object as its init listener, so OnInit receives
                // the result.
                speaker = new TextToSpeech(Forms.Context, this);
            }
            else
            {
                speaker.Speak(toSpeak, QueueMode.Flush, null, null);
            }
        }
    }
}
