// Stand-ins for the outside packages the scripts use that no package registry serves: TextMeshPro
// texts (TMPro), the tween shortcuts (DG.Tweening: DOMove, DOMoveX, moving a transform over the
// given seconds as frames run), UniRx's ReactiveProperty, the new input system's callback context
// (UnityEngine.InputSystem) and the position constraint (UnityEngine.Animations). Called members only.
using System.Collections.Generic;
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text { }
}

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Tween(target, endValue, duration, true, true);
        }

        public static void DOMoveX(this Transform target, float endValue, float duration)
        {
            Tween(target, new Vector3(endValue, 0, 0), duration, true, false);
        }

        /// <summary>Eases out (quadratic) from where the transform is now, on scaled time.</summary>
        private static void Tween(Transform target, Vector3 end, float duration, bool x, bool yz)
        {
            Vector3 start = target.position;
            float elapsed = 0f;
            Host.tickers.Add(() =>
            {
                if (target == null) return false;
                elapsed += Time.deltaTime;
                float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
                float e = 1f - (1f - t) * (1f - t);
                Vector3 p = target.position;
                if (x) p.x = start.x + (end.x - start.x) * e;
                if (yz)
                {
                    p.y = start.y + (end.y - start.y) * e;
                    p.z = start.z + (end.z - start.z) * e;
                }
                target.position = p;
                return t < 1f;
            });
        }
    }
}

namespace UniRx
{
    public class ReactiveProperty<T>
    {
    }
}

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase { Disabled, Waiting, Started, Performed, Canceled }

    public class InputAction
    {
        public struct CallbackContext
        {
            public CallbackContext(InputActionPhase phase) { this.phase = phase; }

            public InputActionPhase phase { get; }
            public bool started { get { return phase == InputActionPhase.Started; } }
        }
    }
}

namespace UnityEngine.Animations
{
    public struct ConstraintSource
    {
        public Transform sourceTransform { get; set; }
        public float weight { get; set; }
    }

    /// <summary>While enabled, keeps its object on its source.</summary>
    public class PositionConstraint : Behaviour
    {
        private List<ConstraintSource> sources = new List<ConstraintSource>();

        public int AddSource(ConstraintSource source)
        {
            sources.Add(source);
            return sources.Count - 1;
        }

        internal override void EngineLateUpdate(float unscaledDeltaTime)
        {
            if (sources.Count > 0 && sources[0].sourceTransform != null)
                transform.position = sources[0].sourceTransform.position;
        }
    }
}
