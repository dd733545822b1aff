// Stand-in for Unity's runtime (UnityEngine): the built-in components as plain holders that
// remember what they were asked (camera, renderers, audio, animation, canvas). Nothing is drawn
// or heard; the `played` lists are not Unity's, they are what the host reads. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float aspect = 16f / 9f;
        public float orthographicSize = 5f;

        /// <summary>The first active camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.s_objects.ToArray())
                {
                    if (go.m_asset || !go.activeInHierarchy || go.tag != "MainCamera") continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] m_positions = new Vector3[0];

        public int positionCount
        {
            get { return m_positions.Length; }
            set { System.Array.Resize(ref m_positions, value); }
        }

        public void SetVertexCount(int count) { positionCount = count; }

        public void SetPositions(Vector3[] positions)
        {
            for (int i = 0; i < positions.Length && i < m_positions.Length; i++) m_positions[i] = positions[i];
        }

        public Vector3 GetPosition(int index) { return m_positions[index]; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AnimationClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        /// <summary>Not Unity's: every clip played, by Play or PlayOneShot, in order.</summary>
        public List<AudioClip> played = new List<AudioClip>();
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            played.Add(clip);
        }

        public void Pause() { isPlaying = false; }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip) { played.Add(clip); }

        public void PlayOneShot(AudioClip clip, float volumeScale) { played.Add(clip); }

        /// <summary>Recorded in Host.ClipsPlayedAtPoint.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Host.ClipsPlayedAtPoint.Add(clip); }
    }

    public class Animation : Behaviour
    {
        /// <summary>Not Unity's: the names asked to play, in order.</summary>
        public List<string> played = new List<string>();

        public bool Play(string animation)
        {
            played.Add(animation);
            return true;
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>Not Unity's: the states asked to play, in order.</summary>
        public List<string> played = new List<string>();

        public void Play(string stateName) { played.Add(stateName); }
    }

    public class Canvas : Behaviour
    {
        public int sortingLayerID;
    }

    public class CanvasRenderer : Component
    {
        float m_alpha = 1f;
        public void SetAlpha(float alpha) { m_alpha = alpha; }
        public float GetAlpha() { return m_alpha; }
    }
}
