using MovieMaker.Models;

namespace MovieMaker.Infrastructure.Interfaces
{
    public interface IFileOpration
    {
        /// <summary>
        /// FileOprationImpl returns null for a file without video.
        /// </summary>
        PropertiesInfo GetVideoProperties(string path);

        PropertiesInfo GetImageProperties(string path);
    }
}
