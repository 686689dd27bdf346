// Stand-in for the cakeslice outline effect: it keeps the outline's settings; nothing is drawn.
using UnityEngine;

namespace cakeslice
{
    public class Outline : MonoBehaviour { }

    public class OutlineEffect : MonoBehaviour
    {
        public Color lineColor0 = Color.white;

        /// <summary>Would hand the colours to the outline materials; nothing is drawn here.</summary>
        public void UpdateMaterialsPublicProperties() { }
    }
}
