/*
 * Platform-supplied storage for saving and loading named text files.
 */
namespace Card.Interfaces
{
    public interface ILocalFileStorage
    {
        void SaveText(string filename, string text);

        string LoadText(string filename);
    }
}
