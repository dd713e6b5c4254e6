// Engine stand-in: UnityEngine.Playables (a director that holds its state; no timeline runs).
namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    public class PlayableDirector : Behaviour
    {
        public double time { get; set; }
        public double duration => 0;
        public PlayState state { get; private set; }
        public void Play() => state = PlayState.Playing;
        public void Pause() => state = PlayState.Paused;
        public void Stop() { state = PlayState.Paused; time = 0; }
    }
}
