// Stand-in for Unity's video player (UnityEngine.Video): renders nothing, prepared when the file exists.
using System.IO;

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public string url;
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }

        public void Prepare()
        {
            isPrepared = File.Exists(url);
        }

        public void Play()
        {
            isPlaying = isPrepared;
        }

        public void Stop()
        {
            isPlaying = false;
            isPrepared = false;
        }
    }
}
