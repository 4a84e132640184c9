// Stand-in for Unity's AudioSource: there is no sound device here, so it prints each clip it starts.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
            System.Console.WriteLine("♪ " + clip.name + (loop ? " (loop)" : ""));
        }

        public void PlayOneShot(AudioClip clip)
        {
            System.Console.WriteLine("♪ " + clip.name);
        }
    }
}
