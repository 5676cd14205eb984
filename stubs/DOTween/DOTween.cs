// Tween stand-in (DG.Tweening): the entry point and the hidden object that advances every
// playing tween each frame by Time.deltaTime.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }

    internal static class TweenManager
    {
        private static readonly List<Tween> _playing = new List<Tween>();
        private static GameObject _runner;

        internal static void Add(Tween t)
        {
            if (_runner == null)
            {
                // The engine destroyed the old runner (or there was none): its tweens went with it.
                _playing.Clear();
                _runner = new GameObject("[DOTween]");
                _runner.hideFlags = HideFlags.HideAndDontSave;
                UnityEngine.Object.DontDestroyOnLoad(_runner);
                _runner.AddComponent<TweenRunner>();
            }

            _playing.Add(t);
        }

        internal static void Remove(Tween t)
        {
            _playing.Remove(t);
        }

        internal static void Update(float deltaTime)
        {
            // Tweens made by callbacks during this pass start on the next frame.
            foreach (var t in _playing.ToArray())
            {
                bool over;
                try
                {
                    over = t.Goto(t.position + deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    over = true;
                }

                if (over)
                {
                    _playing.Remove(t);
                }
            }
        }
    }

    internal class TweenRunner : MonoBehaviour
    {
        private void Update()
        {
            TweenManager.Update(Time.deltaTime);
        }
    }
}
