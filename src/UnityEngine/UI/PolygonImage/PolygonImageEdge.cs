using System.Collections.Generic;

namespace UnityEngine.UI.PolygonImage
{
    /// <summary>
    /// Holds one weight per edge. EdgeCount reads 0 when the list is null, while Weights then
    /// returns null.
    /// </summary>
    [System.Serializable]
    public class PolygonImageEdge
    {
        // ReSharper disable InconsistentNaming
        [SerializeField] private List<float> m_Weights;
        // ReSharper restore InconsistentNaming

        public int EdgeCount { get { return m_Weights == null ? 0 : m_Weights.Count; } }

        // ReSharper disable once ConvertToAutoProperty
        public List<float> Weights { get { return m_Weights; } }
    }
}
