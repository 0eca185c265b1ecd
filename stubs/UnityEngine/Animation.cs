// Stand-in for Unity's Animation and AnimationState (UnityEngine): clips don't play here, so nothing is ever playing.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { return new AnimationState(); }
		public void Stop() { }
		public bool IsPlaying(string name) { return false; }
	}

	public class AnimationState { }
}
