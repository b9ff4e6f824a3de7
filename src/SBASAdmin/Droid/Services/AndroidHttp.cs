/*
 * Post takes no arguments and does nothing when called.
 */
namespace SBASAdmin.Droid.Services
{
    public class AndroidHttp
    {
        public void Post()
        {
        }
    }
}
