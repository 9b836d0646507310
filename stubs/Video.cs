// Stand-in for the Unity engine's video module (UnityEngine.Video). It decodes and renders nothing:
// a clip is a length and a frame rate, and playing advances time and frame with the player loop.
namespace UnityEngine.Video
{
    public enum VideoSource { VideoClip, Url }

    public class VideoClip : Object
    {
        public double length { get; }
        public double frameRate { get; }
        /// <summary>Host-side: a blank clip of the given length.</summary>
        public VideoClip(string name, double length, double frameRate = 30) { this.name = name; this.length = length; this.frameRate = frameRate; }
    }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler prepareCompleted;
        public event EventHandler loopPointReached;

        public VideoSource source;
        public VideoClip clip;
        public bool isLooping;
        public RenderTexture targetTexture;
        public double time;
        public long frame;
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        bool preparing;
        Texture output;

        public Texture texture => targetTexture != null ? targetTexture : isPrepared ? output : null;

        /// <summary>The player is prepared on the next frame, then prepareCompleted fires.</summary>
        public void Prepare() => preparing = true;

        public void Play()
        {
            isPrepared = true;
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = isPrepared = preparing = false;
            time = 0;
            frame = 0;
        }

        void Update()
        {
            if (preparing)
            {
                preparing = false;
                isPrepared = true;
                output ??= new Texture2D(1920, 1080);
                prepareCompleted?.Invoke(this);
            }
            if (!isPlaying) return;
            time += Time.deltaTime;
            if (time >= clip.length)
            {
                if (isLooping) time -= clip.length;
                else isPlaying = false;
                loopPointReached?.Invoke(this);
            }
            frame = (long)(time * clip.frameRate);
        }
    }
}
