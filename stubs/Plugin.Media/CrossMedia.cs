// Stand-in for Plugin.Media (not served): picking or taking a photo reads the photo's file path from the phone's stdin; an empty line cancels.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public sealed class CrossMedia
    {
        public static CrossMedia Current { get; } = new CrossMedia();

        /// <summary>
        /// This and the next property are fixed true here; the real plugin checks the device for
        /// camera support.
        /// </summary>
        public bool IsCameraAvailable => true;

        public bool IsTakePhotoSupported => true;

        public Task<MediaFile> PickPhotoAsync() => Task.FromResult(AskForFile("[phone] pick photo: file path?"));

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Task.FromResult(AskForFile("[phone] take photo " + options.Name + ": file path?"));

        static MediaFile AskForFile(string question)
        {
            Console.WriteLine(question);
            var path = Console.ReadLine()?.Trim();
            return string.IsNullOrEmpty(path) ? null : new MediaFile(path);
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public class StoreCameraMediaOptions
    {
        public string Directory { get; set; }

        public string Name { get; set; }
    }

    public sealed class MediaFile : IDisposable
    {
        readonly string path;

        public MediaFile(string path) => this.path = path;

        public Stream GetStream() => File.OpenRead(path);

        public void Dispose()
        {
        }
    }
}
