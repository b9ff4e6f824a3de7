/*
 * Interface whose one Save method takes a filename, content type and MemoryStream.
 */
using System.IO;

namespace SBASAdmin
{
    public interface ISave
    {
        void Save(string filename, string contentType, MemoryStream stream);
    }
}
