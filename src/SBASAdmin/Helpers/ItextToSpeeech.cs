/*
 * Interface with one method, Speak, which takes the text as a string.
 */
namespace SBASAdmin.Helpers
{
    public interface ItextToSpeeech
    {
        void Speak(string text);
    }
}
